/*
 * Drives the game through Programa.Ejecutar as a player would and checks the scene through
 * Escena's static fields. xUnit creates a new Pruebas for each test, so the constructor reloads
 * scene 0 and each test starts at the main menu. A static field of Controlador_Juego outlives that
 * reload, so the test that changes it resets it. Peso and Elegir turn the Gordo placed at each
 * start into the clicks that reach a given total.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Cada prueba carga la escena 0 que arma ejemplo y juega con clics, teclas y tiempo, como un jugador.
public class Pruebas {

	/// <summary>
	/// This is indexed by the digit of the Gordo's name minus one, as Peso does it: Gordo_1 gives
	/// 17 and Gordo_3 gives 8.
	/// </summary>
	static readonly int[] pesos = { 17, 13, 8 };
	// Resistencias por cantidad de clics hacia arriba: Escualido, Fuerte, Medio.
	static readonly int[] brazos = { 1, 3, 2 }, piernas = { 3, 7, 5 }, torsos = { 4, 8, 6 };

	public Pruebas ()
	{
		Programa.Cargar ();
	}

	static void Linea (string linea)
	{
		// Ejecutar does not catch parse errors itself, so a bad line throws here, and an unknown
		// handler fails the test with the line as its message.
		Assert.True (Programa.Ejecutar (linea), linea);
	}

	static string Tiempo ()
	{
		return Escena.controladorJuego.txtTimer.text;
	}

	static string[] Imagenes ()
	{
		Controlador_Juego juego = Escena.controladorJuego;
		return new[] { juego.contenedorBrazo.sprite.name, juego.contenedorPierna.sprite.name, juego.contenedorTorso.sprite.name };
	}

	static Transform[] Cuerpo ()
	{
		Transform creador = Escena.creadorEsclavos.transform;
		return Enumerable.Range (0, creador.childCount).Select (creador.GetChild).ToArray ();
	}

	// El peso del gordo colocado: Gordo_1, Gordo_2 o Gordo_3.
	static int Peso ()
	{
		// Index 6 is the character just after Gordo_: for Gordo_2(Clone) it is '2', and '2' - '1'
		// = 1 selects 13.
		return pesos[Escena.gordo.transform.GetChild (0).name[6] - '1'];
	}

	// Elige con los botones unas partes que sumen esa resistencia; false si no las hay.
	static bool Elegir (int resistencia)
	{
		// The loops try arms, then legs, then torso, and the first sum found wins. Each part is
		// clicked up as many times as its index, which assumes all three start at Escualido, index
		// 0. For 13 this gives arm 2 (Medio, two clicks), leg 3 (no click) and torso 8 (Fuerte,
		// one click), and totals lie between 8 and 18.
		for (int b = 0; b < 3; ++b)
			for (int p = 0; p < 3; ++p)
				for (int t = 0; t < 3; ++t)
					if (brazos[b] + piernas[p] + torsos[t] == resistencia) {
						for (int i = 0; i < b; ++i) Linea ("botonBrazosArriba");
						for (int i = 0; i < p; ++i) Linea ("botonPiernasArriba");
						for (int i = 0; i < t; ++i) Linea ("botonTorsoArriba");
						return true;
					}
		return false;
	}

	static void Ganar ()
	{
		// Asks for an exact match, then waits 5 s, which the other tests show is when the result
		// menu appears.
		Assert.True (Elegir (Peso ()));
		Linea ("botonJugar");
		Linea ("esperar 5");
	}

	[Fact]
	public void EmpezarJuegoArmaUnEsclavoEscualidoYColocaUnGordo ()
	{
		Linea ("empezarJuego");
		Assert.False (Escena.menuPrincipal.activeSelf);
		Assert.True (Escena.juego.activeSelf);
		Assert.Equal ("Tiempo: 30 seg", Tiempo ());
		Assert.Equal (new[] { "Brazo_Escualido", "Pierna_Escualido", "Torso_Escualido" }, Imagenes ());
		Assert.Equal (new[] { "arm_skinny_right(Clone)", "arm_skinny_left(Clone)", "leg_skinny_right(Clone)", "leg_skinny_left(Clone)", "torso_skinny(Clone)" }, Cuerpo ().Select (parte => parte.name));
		Assert.Matches (@"^Gordo_[123]\(Clone\)$", Escena.gordo.transform.GetChild (0).name);
	}

	[Theory]
	[InlineData ("activarCreditos")]
	[InlineData ("activarAyuda")]
	public void CreditosYAyudaSeAbrenYEscapeVuelveAlMenu (string boton)
	{
		GameObject panel = boton == "activarCreditos" ? Escena.creditos : Escena.ayuda;
		Linea (boton);
		Assert.True (panel.activeSelf);
		Assert.False (Escena.menuPrincipal.activeSelf);
		Linea ("tecla Escape");
		Assert.False (panel.activeSelf);
		Assert.True (Escena.menuPrincipal.activeSelf);
	}

	[Fact]
	public void EscapeDelJuegoVuelveAlMenuYEnElMenuSale ()
	{
		Linea ("empezarJuego");
		Linea ("tecla Escape");
		Assert.False (Escena.juego.activeSelf);
		Assert.True (Escena.menuPrincipal.activeSelf);
		Assert.False (Engine.quit);
		// In the main menu Escape quits instead of going back.
		Linea ("tecla Escape");
		Assert.True (Engine.quit);
	}

	// Arriba y abajo recorren las tres fuerzas, pasando por ambos extremos; solo cambian las partes de esa clase.
	[Theory]
	[InlineData ("Brazos", 0, "arm")]
	[InlineData ("Piernas", 1, "leg")]
	[InlineData ("Torso", 2, "torso")]
	public void BotonesDeParteCambianImagenYCuerpo (string boton, int imagen, string clase)
	{
		Linea ("empezarJuego");
		// The other classes' parts are kept by reference and compared after every step, so they
		// must stay the same Transform objects, not rebuilt copies.
		Transform[] otras = Cuerpo ().Where (parte => !parte.name.Contains (clase)).ToArray ();
		int cantidad = Cuerpo ().Length - otras.Length;
		// Each step names the button, the image suffix and the fragment of the new part names. Up
		// from Escualido goes Fuerte, Medio, Escualido, and down reverses it, touching both ends.
		foreach (string paso in new[] { "Arriba Fuerte buffed", "Arriba Medio medium", "Arriba Escualido skinny", "Abajo Medio medium", "Abajo Fuerte buffed" }) {
			string[] p = paso.Split (' ');
			Linea ("boton" + boton + p[0]);
			Assert.EndsWith ("_" + p[1], Imagenes ()[imagen]);
			Transform[] nuevas = Cuerpo ().Where (parte => parte.name.Contains (clase)).ToArray ();
			Assert.Equal (cantidad, nuevas.Length);
			Assert.All (nuevas, parte => Assert.Contains (p[2], parte.name));
			Assert.Equal (otras, Cuerpo ().Where (parte => !parte.name.Contains (clase)));
		}
	}

	[Fact]
	public void CuentaAtrasBajaCadaSegundoYEnCeroTerminaEnDerrota ()
	{
		Linea ("empezarJuego");
		Linea ("esperar 1");
		Assert.Equal ("Tiempo: 29 seg", Tiempo ());
		Linea ("esperar 29");
		Assert.Equal ("Tiempo: 0 seg", Tiempo ());
		Assert.Equal (-20, Camera.main.transform.position.z);
		Assert.True (Escena.gordo.rigidbody.useGravity);
		// The defeat menu appears exactly 5 s after the timer hits zero, so at 4.9 s it is still
		// hidden.
		Linea ("esperar 4.9");
		Assert.False (Escena.menuDerrota.activeSelf);
		Linea ("esperar 0.1");
		Assert.True (Escena.menuDerrota.activeSelf);
		Assert.Equal (-10, Camera.main.transform.position.z);
	}

	// Dentro de 3 del peso gana; más allá se rompe o se dobla, y el colisionador se apaga.
	[Theory]
	[InlineData (3, true)]
	[InlineData (-3, true)]
	[InlineData (4, false)]
	[InlineData (-4, false)]
	public void JugarGanaSiLaResistenciaQuedaA3DelPeso (int diferencia, bool gana)
	{
		Linea ("empezarJuego");
		// Not every target is reachable, for example 17 + 3 = 20 is above the largest total of 18,
		// so the scene is reloaded until Elegir finds a combination.
		while (!Elegir (Peso () + diferencia)) {
			Programa.Cargar ();
			Linea ("empezarJuego");
		}
		Linea ("botonJugar");
		Assert.Equal (-20, Camera.main.transform.position.z);
		Assert.True (Escena.gordo.rigidbody.useGravity);
		Assert.Equal (gana, Escena.creadorEsclavos.GetComponent<BoxCollider> ().enabled);
		Linea ("esperar 5");
		Assert.Equal ("Tiempo: 30 seg", Tiempo ());
		Assert.Equal (gana, Escena.menuVictoria.activeSelf);
		Assert.Equal (!gana, Escena.menuDerrota.activeSelf);
	}

	[Fact]
	public void PausaDetieneElTiempoYContinuarLoReanuda ()
	{
		Linea ("empezarJuego");
		Linea ("pausar true");
		Assert.True (Escena.menuPausa.activeSelf);
		Linea ("esperar 3");
		Assert.Equal ("Tiempo: 30 seg", Tiempo ());
		Linea ("Continuar 0");
		Assert.False (Escena.menuPausa.activeSelf);
		Linea ("esperar 1");
		Assert.Equal ("Tiempo: 29 seg", Tiempo ());
	}

	[Fact]
	public void ReiniciarConstruyeLaEscenaDeNuevo ()
	{
		Linea ("empezarJuego");
		Linea ("botonBrazosArriba");
		Linea ("esperar 2");
		GameObject anterior = Escena.juego;
		Linea ("pausar true");
		Linea ("Reiniciar 0");
		Assert.NotSame (anterior, Escena.juego);
		Assert.True (Escena.menuPrincipal.activeSelf);
		Linea ("empezarJuego");
		Assert.Equal ("Tiempo: 30 seg", Tiempo ());
		Assert.Equal ("Brazo_Escualido", Imagenes ()[0]);
	}

	[Fact]
	public void TresVictoriasDuran30_20Y10SegundosYLleganALaEscenaFinal ()
	{
		try {
			// Each win shortens the next round by 10 s, and the third win leads to the final scene
			// rather than a fourth round.
			foreach (int segundos in new[] { 30, 20, 10 }) {
				Linea ("empezarJuego");
				Assert.Equal ("Tiempo: " + segundos + " seg", Tiempo ());
				Ganar ();
				Linea ("Continuar 1");
			}
			Assert.True (Escena.escenaFinal.activeSelf);
			Assert.False (Escena.juego.activeSelf);
		} finally {
			// The level counter is static and survives Programa.Cargar, so it is reset by
			// reflection to let later tests start at 30 s again.
			typeof(Controlador_Juego).GetField ("nivel", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, 0);
		}
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	[InlineData (2)]
	public void SalirDePausaVictoriaODerrotaVuelveAlMenuPrincipal (int menu)
	{
		Linea ("empezarJuego");
		if (menu == 0) Linea ("pausar true");
		if (menu == 1) Ganar ();
		// 35 s covers the 30 s countdown plus the 5 s before the defeat menu.
		if (menu == 2) Linea ("esperar 35");
		GameObject panel = new[] { Escena.menuPausa, Escena.menuVictoria, Escena.menuDerrota }[menu];
		Assert.True (panel.activeSelf);
		Linea ("Salir " + menu);
		Assert.False (panel.activeSelf);
		Assert.False (Escena.juego.activeSelf);
		Assert.True (Escena.menuPrincipal.activeSelf);
		Linea ("tecla Escape");
		Assert.True (Engine.quit);
	}
}
