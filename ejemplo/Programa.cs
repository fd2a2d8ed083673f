/*
 * Reads commands from standard input, one per line, and turns each into a button click, a key
 * press or a stretch of game time. After every line it prints the visible panels and, while Juego
 * is active, the timer, part images, body parts and Gordo state. The loop ends at end of input or
 * once Application.Quit sets Engine.quit, and the tests call Cargar and Ejecutar directly.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Hace la parte de Unity: carga la escena 0, corre los cuadros y convierte cada línea en un clic o una tecla.
public static class Programa {

	static void Main ()
	{
		Cargar ();
		Mostrar ();
		string linea;
		while (!Engine.quit && (linea = Console.ReadLine ()) != null) {
			try {
				if (!Ejecutar (linea)) {
					Console.WriteLine ("No conozco: " + linea);
				}
			} catch (Exception e) when (e is FormatException || e is ArgumentException) {
				Console.WriteLine ("No entiendo: " + linea);
			}
			Mostrar ();
		}
	}

	public static void Cargar ()
	{
		Engine.quit = false;
		Engine.levels = new Action[] { Escena.Construir };
		Application.LoadLevel (0);
		// A zero-length frame runs Start on the new behaviours, so the scene is in its first-frame
		// state before any command.
		Engine.Step (0);
	}

	// <manejador> [argumento], tecla <KeyCode> o esperar <segundos>; false si no hay tal botón.
	public static bool Ejecutar (string linea)
	{
		string[] palabras = linea.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (palabras.Length == 0) {
			return true;
		}
		string argumento = palabras.Length > 1 ? palabras[1] : null;
		if (palabras[0] == "esperar") {
			// Time advances in 0.1 s frames, with the count rounded to even at halves: esperar
			// 1.25 gives 12.5, so 12 frames, and a negative value gives none.
			for (int i = (int)Math.Round (float.Parse (argumento, CultureInfo.InvariantCulture) * 10); i > 0; --i) {
				Engine.Step (0.1f);
			}
		} else if (palabras[0] == "tecla") {
			Engine.Press (Enum.Parse<KeyCode> (argumento));
		} else if (Pulsar (palabras[0], argumento)) {
			Engine.Step (0);
		} else {
			return false;
		}
		return true;
	}

	// El clic de un botón que se ve: llama al método público de un comportamiento activo, como el OnClick de Unity.
	static bool Pulsar (string manejador, string argumento)
	{
		// The first active behaviour in hierarchy order that declares a public void method of that
		// name, taking one parameter when there is an argument, wins. DeclaredOnly keeps inherited
		// methods such as StartCoroutine from matching, and the text argument is converted to the
		// parameter's type, so 0 becomes an int for an int parameter.
		foreach (MonoBehaviour comportamiento in UnityEngine.Object.FindObjectsOfType (typeof(MonoBehaviour))) {
			MethodInfo metodo = comportamiento.GetType ().GetMethod (manejador, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (metodo == null || metodo.ReturnType != typeof(void) || metodo.GetParameters ().Length != (argumento == null ? 0 : 1)) {
				continue;
			}
			metodo.Invoke (comportamiento, argumento == null ? null : new object[] { Convert.ChangeType (argumento, metodo.GetParameters ()[0].ParameterType, CultureInfo.InvariantCulture) });
			return true;
		}
		return false;
	}

	static void Mostrar ()
	{
		GameObject[] paneles = { Escena.menuPrincipal, Escena.creditos, Escena.ayuda, Escena.juego, Escena.menuPausa, Escena.menuVictoria, Escena.menuDerrota, Escena.escenaFinal };
		Console.WriteLine ("Se ve: " + string.Join (", ", paneles.Where (panel => panel.activeSelf).Select (panel => panel.name)));
		if (!Escena.juego.activeSelf) {
			return;
		}
		Controlador_Juego juego = Escena.controladorJuego;
		Console.WriteLine ("  " + juego.txtTimer.text + " | " + juego.contenedorBrazo.sprite.name + ", " + juego.contenedorPierna.sprite.name + ", " + juego.contenedorTorso.sprite.name);
		Console.WriteLine ("  Cuerpo: " + Hijos (Escena.creadorEsclavos.transform) + " | colisionador " + Escena.creadorEsclavos.GetComponent<BoxCollider> ().enabled);
		Console.WriteLine ("  Gordo: " + Hijos (Escena.gordo.transform) + " | gravedad " + Escena.gordo.rigidbody.useGravity + " | cámara z " + Camera.main.transform.position.z);
	}

	static string Hijos (Transform padre)
	{
		return string.Join (", ", Enumerable.Range (0, padre.childCount).Select (i => padre.GetChild (i).name));
	}
}
