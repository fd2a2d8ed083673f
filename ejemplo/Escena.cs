/*
 * Builds scene 0 in code: a camera, an event system, the menu panels, and the Juego panel with its
 * children, templates and behaviours, then hands each behaviour the objects it works on through
 * its fields. Of the panels, only MenuPrincipal starts active, so the behaviours on Juego do not
 * run until something activates it. Programa.Cargar registers Construir as level 0, so each load
 * builds new objects and overwrites the static fields, which Programa and the tests read to see
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// La escena 0 del juego, construida en código como la guarda Unity: objetos, comportamientos y sus campos.
public static class Escena {

	public static GameObject menuPrincipal, creditos, ayuda, menuPausa, menuVictoria, menuDerrota, escenaFinal, juego, creadorEsclavos, gordo;
	public static Controlador_Juego controladorJuego;

	public static void Construir ()
	{
		GameObject camara = new GameObject ("Main Camera");
		camara.AddComponent<Camera> ();
		// The tests expect z back at -10 after a defeat, having seen -20 during the fall, so this
		// starting value is the one they check for.
		camara.transform.position = new Vector3 (0, 0, -10);
		new GameObject ("EventSystem").AddComponent<EventSystem> ();

		menuPrincipal = new GameObject ("MenuPrincipal");
		creditos = Oculto ("Creditos");
		ayuda = Oculto ("Ayuda");
		menuPausa = Oculto ("MenuPausa");
		menuVictoria = Oculto ("MenuVictoria");
		menuDerrota = Oculto ("MenuDerrota");
		escenaFinal = Oculto ("EscenaFinal");
		juego = Oculto ("Juego");

		// Children of Juego share its hidden state, because FindObjectsOfType skips an inactive
		// object and everything under it.
		creadorEsclavos = Hijo (juego, "CreadorEsclavos");
		Controlador_Cuerpo cuerpo = creadorEsclavos.AddComponent<Controlador_Cuerpo> ();
		creadorEsclavos.AddComponent<BoxCollider> ();
		// Each template's child names become the part names the tests read, with (Clone) added by
		// Instantiate.
		cuerpo.Plantilla_Cuerpo_Escualido = Plantilla ("Plantilla_Cuerpo_Escualido", "arm_skinny_right", "arm_skinny_left", "leg_skinny_right", "leg_skinny_left", "torso_skinny");
		cuerpo.Plantilla_Cuerpo_Medio = Plantilla ("Plantilla_Cuerpo_Medio", "arm_medium_right", "arm_medium_left", "leg_medium_right", "torso_medium");
		cuerpo.Plantilla_Cuerpo_Fuerte = Plantilla ("Plantilla_Cuerpo_Fuerte", "arm_buffed_right", "arm_buffed_left", "leg_buffed_right", "torso_buffed");
		gordo = Hijo (juego, "Gordo");
		// Gravity starts off, and the tests expect it on once time runs out or Jugar is pressed.
		gordo.AddComponent<Rigidbody> ().useGravity = false;

		controladorJuego = juego.AddComponent<Controlador_Juego> ();
		// 30 is the time the first round shows, as Tiempo: 30 seg.
		controladorJuego.maxTime = 30;
		controladorJuego.creadorEsclavos = creadorEsclavos;
		controladorJuego.gordo = gordo;
		controladorJuego.escenaFinal = escenaFinal;
		controladorJuego.menuVictoria = menuVictoria;
		controladorJuego.menuDerrota = menuDerrota;
		controladorJuego.menuPausa = menuPausa;
		controladorJuego.contenedorBrazo = Hijo (juego, "Brazo").AddComponent<Image> ();
		controladorJuego.contenedorPierna = Hijo (juego, "Pierna").AddComponent<Image> ();
		controladorJuego.contenedorTorso = Hijo (juego, "Torso").AddComponent<Image> ();
		controladorJuego.txtTimer = Hijo (juego, "Tiempo").AddComponent<Text> ();
		juego.AddComponent<ControladorResistencias> ().Controlador_Principal = juego;

		GameObject controlador = new GameObject ("Controlador");
		Controlador_Principal principal = controlador.AddComponent<Controlador_Principal> ();
		principal.MenuPrincipal = menuPrincipal;
		principal.Creditos = creditos;
		principal.Ayuda = ayuda;
		principal.Juego = juego;
		principal.Pausa = menuPausa;
		Controlador_MenusSecundarios secundarios = controlador.AddComponent<Controlador_MenusSecundarios> ();
		secundarios.juego = juego;
		secundarios.menu_pausa = menuPausa;
		secundarios.menu_Victoria = menuVictoria;
		secundarios.menu_Derrota = menuDerrota;
		secundarios.menu_principal = menuPrincipal;
	}

	static GameObject Oculto (string nombre)
	{
		GameObject objeto = new GameObject (nombre);
		objeto.SetActive (false);
		return objeto;
	}

	static GameObject Hijo (GameObject padre, string nombre)
	{
		GameObject hijo = new GameObject (nombre);
		hijo.transform.SetParent (padre.transform);
		return hijo;
	}

	// Un prefab: no se muestra, sus partes se copian con Instantiate.
	static GameObject Plantilla (string nombre, params string[] partes)
	{
		GameObject plantilla = Oculto (nombre);
		foreach (string parte in partes) {
			Hijo (plantilla, parte);
		}
		return plantilla;
	}
}
