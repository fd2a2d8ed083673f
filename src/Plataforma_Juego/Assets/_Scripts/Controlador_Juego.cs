/*
 * Runs one round of the body-building game. Start sets the countdown from maxTime and the level,
 * loads the arm, leg and torso sprite lists, shows the first sprite of each, builds the matching
 * starting body through Controlador_Cuerpo, spawns a random heavy model and starts the timer. The
 * up and down buttons cycle an index from 0 to 2 per part, swapping both the shown sprite and the
 * built piece. botonJugar, or the timer reaching zero, starts finDelJuego, which drops the model,
 * waits, then shows the victory or defeat menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Controlador_Juego : MonoBehaviour {

	public GameObject creadorEsclavos;

	//Menus secundarios
	public GameObject escenaFinal;
	public GameObject menuVictoria;
	public GameObject menuDerrota;
	public GameObject menuPausa;
	Vector3 posicionInicialGordo;

	public GameObject gordo;
	
	public Image contenedorBrazo, contenedorPierna, contenedorTorso;
    public Text txtTimer;
	
    /// <summary>
    /// Seconds allowed at level 0. Start takes 10 seconds off for each level already cleared.
    /// </summary>
    public int maxTime;
	
	/// <summary>
	/// Each sprite's position in these arrays is the index used in the matching resistance array.
	/// </summary>
	Object[] brazos, piernas, torsos;
	
	int gordo_seleccionado;
	int brazo_seleccionado, torso_seleccionado , pierna_seleccionado; 
	int tiempo;

    /// <summary>
    /// Static so it survives the scene reload in reiniciar, while instance fields return to their
    /// serialized values.
    /// </summary>
    static int nivel;

	// Pesos de los gordos
	// en este caso son 3 gordos
	private int[] pesos = new int[]{17,13,8};

	// Valores de las resistencias
	// en este caso son 3 sprites por parte
	private int[] resitenciaBrazos = new int[]{1,3,2};
	private int[] resitenciaPiernas = new int[]{3,7,5};
	private int[] resitenciaTorsos =  new int[]{4,8,6};


	//cantDeGordos
	int  cantidadGordos = 3;

	/// <summary>
	/// Sets the range of the selection cycle, 0 to 2, which must not exceed the length of the
	/// sprite and resistance arrays.
	/// </summary>
	int cantidadSpritesPorParte = 3;
    
	// Use this for initialization
	void Start ()
	{
        // For example, a maxTime of 60 at nivel 2 gives 40 seconds.
        tiempo = maxTime - 10 * nivel;
        txtTimer.text = "Tiempo: " + tiempo + " seg";
		cargarRecursos();
		seleccionarGordo();
		// Started by name because pausar and botonJugar stop it with StopCoroutine("timer"), and
		// stopping by string only reaches coroutines that were started by string.
		StartCoroutine("timer");
		posicionInicialGordo = gordo.transform.position;
    }
	
	//Carga los datos de los resources
	private void cargarRecursos(){
		brazos = Resources.LoadAll("Texturas/Brazos", typeof(Sprite));
		piernas = Resources.LoadAll("Texturas/Piernas", typeof(Sprite));
		torsos = Resources.LoadAll("Texturas/Torsos", typeof(Sprite));
		
		// Reading [0] needs at least one sprite in each folder. The selection indices are still 0
		// here, so the body built below matches the sprites shown.
		contenedorBrazo.sprite = (brazos[0] as Sprite);
		contenedorPierna.sprite = (piernas[0] as Sprite);
		contenedorTorso.sprite = (torsos[0] as Sprite);

		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), brazos[brazo_seleccionado].name));
		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), piernas[pierna_seleccionado].name));
		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), torsos[torso_seleccionado].name));
	}

	public void pausar(bool detener){
		if(detener){
			StopCoroutine ("timer");
			menuPausa.SetActive(true);
		}
		else
		{
			menuPausa.SetActive(false);
			StartCoroutine("timer");
		}
	}
    public void siguienteNivel()
    {
        nivel++;
        maxTime -= 10;
        if (nivel == 3)
        {
            gameObject.SetActive(false);
            escenaFinal.SetActive(true);
        }
        else
        {
            reiniciar();
        }
    }

	private void seleccionarGordo(){
		Object[] gordos = Resources.LoadAll("Modelos/Gordos", typeof(GameObject));
		
		// The integer overload excludes the maximum, so the result is 0, 1 or 2, which indexes
		// pesos.
		gordo_seleccionado = Random.Range(0, cantidadGordos);
		Debug.Log("gordo selecciodo"+ gordo_seleccionado);
		GameObject gordo_temporal = (GameObject) Instantiate( gordos[gordo_seleccionado]);
		gordo_temporal.transform.SetParent(gordo.transform);
		gordo_temporal.transform.localPosition = Vector3.zero;
        gordo_temporal.transform.Rotate(new Vector3(0, 180, 0));
	}


	//Botones de juego
	public void reiniciar(){
		// Reloads scene 0 from scratch; only the static nivel carries over.
		Application.LoadLevel(0);
	}


	public void botonBrazosArriba(){
		// Wraps forward: from 2, (2+1)%3 gives 0. The Abajo buttons wrap the other way, from 0 to
		// 2.
		brazo_seleccionado = (brazo_seleccionado+1) % cantidadSpritesPorParte; //sprites por parte
		contenedorBrazo.sprite = ( brazos[brazo_seleccionado] as Sprite);

		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), brazos[brazo_seleccionado].name));

	}
	
	public void botonBrazosAbajo(){
		brazo_seleccionado--;
		if(brazo_seleccionado < 0){
			brazo_seleccionado = (cantidadSpritesPorParte-1);
		}
		contenedorBrazo.sprite = ( brazos[brazo_seleccionado] as Sprite);

		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), brazos[brazo_seleccionado].name));
	}
	
	
	public void botonPiernasArriba(){
		pierna_seleccionado = (pierna_seleccionado+1) % cantidadSpritesPorParte;
		contenedorPierna.sprite = ( piernas[pierna_seleccionado] as Sprite);

		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), piernas[pierna_seleccionado].name));
	}
	
	public void botonPiernasAbajo(){
		pierna_seleccionado--;
		if(pierna_seleccionado < 0){
			pierna_seleccionado = (cantidadSpritesPorParte-1);
		}
		contenedorPierna.sprite = ( piernas[pierna_seleccionado] as Sprite);

		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), piernas[pierna_seleccionado].name));
	}
	
	
	public void botonTorsoArriba(){
		torso_seleccionado = (torso_seleccionado+1) % cantidadSpritesPorParte;
		contenedorTorso.sprite = ( torsos[torso_seleccionado] as Sprite);
		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), torsos[torso_seleccionado].name));
	}
	
	public void botonTorsoAbajo(){
		torso_seleccionado--;
		if(torso_seleccionado < 0){
			torso_seleccionado = (cantidadSpritesPorParte-1);
		}
		contenedorTorso.sprite = ( torsos[torso_seleccionado] as Sprite);
		creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), torsos[torso_seleccionado].name));
	}

	public void botonJugar(){
		StopCoroutine ("timer");
		// The result is computed before the fall starts, so a losing body already has its
		// BoxCollider disabled when the model drops.
		StartCoroutine(finDelJuego(calcularResultado()));
	}

	/// <summary>
	/// Succeeds when the total resistance is within 3 of the weight either way. Example: a weight
	/// of 17 against 3+7+8=18 passes, since 20&lt;18 and 17&gt;21 are both false. Against 1+3+4=8
	/// it fails, since 17&gt;11.
	/// </summary>
	private bool calcularResultado(){
		int ResistenciaTotal = resitenciaBrazos [brazo_seleccionado] + resitenciaPiernas [pierna_seleccionado] + resitenciaTorsos [torso_seleccionado];
		Debug.Log ("resistencia" + ResistenciaTotal);
		Debug.Log ("peso" + pesos [gordo_seleccionado]);
		Debug.Log ("brazo selecciodo" + brazo_seleccionado);
		bool exito = true;
		if( (pesos[gordo_seleccionado]+3) < ResistenciaTotal)
		{
			exito = false;
			//se rompe
			creadorEsclavos.GetComponent<BoxCollider>().enabled = false;

		} 
		else if(pesos[gordo_seleccionado] > (ResistenciaTotal+3))
		{
			exito = false;
			//se dobla
			creadorEsclavos.GetComponent<BoxCollider>().enabled = false;
		}


		return exito;
	}

	public IEnumerator timer(){
        while(true){
            yield return new WaitForSeconds(1);
            tiempo--;
            txtTimer.text = "Tiempo: "+tiempo + " seg";

            // Reaching zero counts as a loss, and the break ends this coroutine.
            if(tiempo == 0){
                StartCoroutine(finDelJuego(false));
                break;
            }
        }
    }

	public IEnumerator finDelJuego(bool exito){
        // Pulls the camera back to z -20 while the model falls, then restores it to -10 after 5
        // seconds.
        Camera.main.transform.position = new Vector3(0, 0, -20);
        gordo.rigidbody.useGravity = true;
        yield return new WaitForSeconds(5);
        Camera.main.transform.position = new Vector3(0, 0, -10);
		
		if(exito){
            menuVictoria.SetActive(true);
        }
        else
        {
            menuDerrota.SetActive(true);
        }
    }
	
	private void InciarCaida()
	{
		
	}
}
