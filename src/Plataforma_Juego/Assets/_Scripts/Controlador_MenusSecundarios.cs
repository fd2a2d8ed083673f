/*
 * Button handlers for the pause, victory and defeat menus, where the menu argument picks which
 * one: 0 is pause, 1 is victory, 2 is defeat. Continuar either resumes the timer or advances the
 * level.
 */
using UnityEngine;

public class Controlador_MenusSecundarios : MonoBehaviour {

	public GameObject juego, menu_pausa, menu_Victoria, menu_Derrota, menu_principal;

	public void Salir(int menu){
		switch (menu) {
		case 0:
				menu_pausa.SetActive(false);
				break;
		case 1:
			menu_Victoria.SetActive (false);
				break;
		case 2:
			menu_Derrota.SetActive (false);
				break;
		}

		juego.SetActive (false);
		// Sets Controlador_Principal to 4, the main-menu state, so Escape pressed there quits.
		GetComponent<Controlador_Principal> ().estado = 4;
		menu_principal.SetActive(true);
	}

    public void Continuar(int menu)
    {
		if (menu == 0) {
			menu_pausa.SetActive(false);
			juego.GetComponent<Controlador_Juego>().pausar(false);
		}else {
			menu_Victoria.SetActive (false);
            juego.SetActive(true);
			juego.GetComponent<Controlador_Juego>().siguienteNivel();
		} 
		
	}

	public void Reiniciar(int menu){
		
		if (menu == 0) {
			menu_pausa.SetActive(false);
		}else {
			menu_Derrota.SetActive (false);
		} 
        juego.SetActive(true);

		juego.GetComponent<Controlador_Juego>().reiniciar();
	}
}
