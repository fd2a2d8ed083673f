/*
 * Declares a serializable pairing of a material with a resistance value limited to 1–3 in the
 * inspector, and a component that fetches Controlador_Juego from an assigned object at Start.
 */
using UnityEngine;

[System.Serializable]
public class Resistencia
{
	public Material ReferenciaMaterial;
	[Range (1, 3)]
	public int ValorResistencia = 1;
}

public class ControladorResistencias : MonoBehaviour {

	public GameObject Controlador_Principal;
	Controlador_Juego Script_Controlador_Juego;

	void Start () 
	{
		Script_Controlador_Juego = Controlador_Principal.GetComponent<Controlador_Juego>();
	}

	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.C))
		{
		}
		if (Input.GetKeyUp(KeyCode.E))
		{
		}
		if (Input.GetKeyUp(KeyCode.N))
		{
		}
	}
}
