/*
 * Switches between the main menu, game, credits and help screens. estado records the open screen
 * (1 game, 2 credits, 3 help, 4 main menu), and Escape calls atras, which returns to the main menu
 * or quits from it.
 */
using UnityEngine;

public class Controlador_Principal : MonoBehaviour {

	public GameObject MenuPrincipal, Creditos, Ayuda, Juego, Pausa;
	
	public int estado = 4;

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			atras();
		}
	}

	// ---Botones Menú principal---
	public void empezarJuego(){
		MenuPrincipal.SetActive(false);
		Juego.SetActive(true);
		estado = 1;
	}

	public void activarCreditos(){
		MenuPrincipal.SetActive (false);
		Creditos.SetActive (true);
		estado = 2;
	}

	public void activarAyuda(){
		MenuPrincipal.SetActive (false);
		Ayuda.SetActive (true);
		estado = 3;
	}

	public void atras(){
		switch (estado) {
		case 1:
			Juego.SetActive(false);
			MenuPrincipal.SetActive(true);
			estado = 4;
			break;
		case 2:
			Creditos.SetActive(false);
			MenuPrincipal.SetActive(true);
			estado = 4;
			break;
		case 3:
			Ayuda.SetActive(false);
			MenuPrincipal.SetActive(true);
			estado = 4;
			break;
		case 4:
			Application.Quit();
			break;
		}
	}
}
