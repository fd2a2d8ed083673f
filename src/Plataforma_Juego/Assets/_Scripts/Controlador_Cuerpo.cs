/*
 * Builds a body on this component's own GameObject by cloning arm, leg and torso pieces from three
 * template objects and parenting the clones under it. AgregarParteCuerpo handles one category per
 * call. It first marks the current pieces of that category for destruction by matching child
 * names, then sends the request to one Posicionar method. That method clones the right and left
 * pieces (or the torso) and sets each one's local position by a fixed offset from zero. Pieces of
 * the other categories are left in place, so a full body takes three calls.
 */
using UnityEngine;

/// <summary>
/// Each member name must match a sprite name in the Resources texture folders, because
/// Controlador_Juego turns sprite names into these values with Enum.Parse, which throws
/// ArgumentException on a name that is not a member.
/// </summary>
public enum ParteCuerpo {Brazo_Escualido,Brazo_Medio,Brazo_Fuerte,Pierna_Escualido,Pierna_Medio,Pierna_Fuerte,Torso_Escualido, Torso_Medio, Torso_Fuerte};
public class Controlador_Cuerpo : MonoBehaviour {

	/// <summary>
	/// Parent for every cloned piece. It is always set to this component's own GameObject, so the
	/// removal loops, which scan this object's children, find the pieces the Posicionar methods
	/// add.
	/// </summary>
	GameObject PuntoCentralConstruccion;

	/// <summary>
	/// Each template must contain the exact child names looked up below. Otherwise FindChild
	/// returns null and reading .gameObject on it throws a NullReferenceException.
	/// </summary>
	public GameObject Plantilla_Cuerpo_Medio;
	public GameObject Plantilla_Cuerpo_Fuerte;
	public GameObject Plantilla_Cuerpo_Escualido;

	// Use this for initialization
	void Start ()
    {
		PuntoCentralConstruccion = gameObject;
	}
	
	public void AgregarParteCuerpo(ParteCuerpo parte)
	{
        // Also set here because another object's Start can call this method before this
        // component's Start has run. Controlador_Juego.Start does this through cargarRecursos, and
        // Unity does not guarantee Start order between objects.
        if(PuntoCentralConstruccion == null)
        {
            PuntoCentralConstruccion = gameObject;
        }
		// Every offset starts at zero, so a piece's local position is just the offset its
		// Posicionar method adds. For example, the right arm ends at (-1.5, 0, -0.25).
		Vector3 posicionLocalBrazoDerecho = Vector3.zero, 
                posicionLocalBrazoIzquierdo = Vector3.zero, 
                posicionLocalTorso = Vector3.zero, 
                posicionLocalPiernaDerecho = Vector3.zero, 
                posicionLocalPiernaIzquierdo = Vector3.zero;
        // Removal matches by substring on child names. Clones carry the template name plus
        // "(Clone)", so "arm_skinny_left(Clone)" still contains "arm" and is removed when any arm
        // variant is chosen.
        switch (parte) {
		case ParteCuerpo.Brazo_Escualido:
		case ParteCuerpo.Brazo_Medio:
		case ParteCuerpo.Brazo_Fuerte:
                for(int i = 0;i < gameObject.transform.childCount ; ++i)
                {
                    Transform child = gameObject.transform.GetChild(i);
                    if(child.name.Contains("arm"))
                    {
                        // Destruction is deferred until after the current frame's update, so
                        // childCount and the child indices stay the same during this loop and no
                        // child is skipped.
                        DestroyObject(child.gameObject);
                    }
                }
            break;
		case ParteCuerpo.Torso_Escualido:
		case ParteCuerpo.Torso_Medio:
		case ParteCuerpo.Torso_Fuerte:
                for (int i = 0; i < gameObject.transform.childCount; ++i) {
                    Transform child = gameObject.transform.GetChild(i);
                    if (child.name.Contains("torso")) {
                        DestroyObject(child.gameObject);
                    }
                }
			break;
		case ParteCuerpo.Pierna_Escualido:
		case ParteCuerpo.Pierna_Medio:
		case ParteCuerpo.Pierna_Fuerte:
                for (int i = 0; i < gameObject.transform.childCount; ++i) {
                    Transform child = gameObject.transform.GetChild(i);
                    if (child.name.Contains("leg")) {
                        DestroyObject(child.gameObject);
                    }
                }
			break;
		}
		// Runs after the old pieces are marked, so the new clones are not caught by the removal
		// loop. Each of the nine enum values has exactly one case.
		switch (parte) {
		case ParteCuerpo.Brazo_Medio:
			PosicionarBrazoMedio(ref posicionLocalBrazoDerecho,ref posicionLocalBrazoIzquierdo);
			break;
		case ParteCuerpo.Torso_Medio:
			posicionLocalTorso = PosicionarTorsoMedio(posicionLocalTorso);
			break;
		case ParteCuerpo.Brazo_Fuerte:
			PosicionarBrazoFuerte(ref posicionLocalBrazoDerecho,ref posicionLocalBrazoIzquierdo);
			break;
		case ParteCuerpo.Torso_Fuerte:
			posicionLocalTorso = PosicionarTorsoFuerte(posicionLocalTorso);
			break;
		case ParteCuerpo.Brazo_Escualido:
			PosicionarBrazoEscualido(ref posicionLocalBrazoDerecho,ref posicionLocalBrazoIzquierdo);
			break;
		case ParteCuerpo.Torso_Escualido:
			posicionLocalTorso = PosicionarTorsoEscualido(posicionLocalTorso);
			break;
		case ParteCuerpo.Pierna_Escualido:
			PosicionarPiernaEscualido(ref posicionLocalPiernaDerecho, ref posicionLocalPiernaIzquierdo);
			break;
		case ParteCuerpo.Pierna_Fuerte:
			PosicionarPiernaFuerte(ref posicionLocalPiernaDerecho, ref posicionLocalPiernaIzquierdo);
			break;
		case ParteCuerpo.Pierna_Medio:
			PosicionarPiernaMedio(ref posicionLocalPiernaDerecho, ref posicionLocalPiernaIzquierdo);
			break;
		}
	}

	/// <summary>
	/// Places the legs symmetrically: the right leg at (-1, -5, -0.25) and the left at (1, -5,
	/// -0.25), both relative to PuntoCentralConstruccion.
	/// </summary>
	void PosicionarPiernaMedio(ref Vector3 posicionLocalPiernaDerecho,ref Vector3 posicionLocalPiernaIzquierdo)
	{
		GameObject plantillaPierna = Plantilla_Cuerpo_Medio.transform.FindChild ("leg_medium_right").gameObject;
		GameObject nuevaPiernaDerecha = Instantiate (plantillaPierna) as GameObject;
		// SetParent keeps the clone's world position, so the local offset only takes effect
		// because localPosition is assigned afterwards.
		nuevaPiernaDerecha.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalPiernaDerecho.x--;
		posicionLocalPiernaDerecho.y -= 5;
		posicionLocalPiernaDerecho.z -= 0.25f;
		nuevaPiernaDerecha.transform.localPosition = posicionLocalPiernaDerecho;
		
		GameObject plantillaPierna2 = Plantilla_Cuerpo_Medio.transform.FindChild ("leg_medium_right").gameObject;
		GameObject nuevaPiernaIzquierda = Instantiate (plantillaPierna2) as GameObject;
		nuevaPiernaIzquierda.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalPiernaIzquierdo.x++;
		posicionLocalPiernaIzquierdo.y -= 5;
		posicionLocalPiernaIzquierdo.z -= 0.25f;
		nuevaPiernaIzquierda.transform.localPosition = posicionLocalPiernaIzquierdo;
	}

	/// <summary>
	/// Uses the same leg offsets as the medium variant, taken from the strong template.
	/// </summary>
	void PosicionarPiernaFuerte(ref Vector3 posicionLocalPiernaDerecho,ref Vector3 posicionLocalPiernaIzquierdo)
	{
		GameObject plantillaPierna = Plantilla_Cuerpo_Fuerte.transform.FindChild ("leg_buffed_right").gameObject;
		GameObject nuevaPiernaDerecha = Instantiate (plantillaPierna) as GameObject;
		nuevaPiernaDerecha.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalPiernaDerecho.x--;
		posicionLocalPiernaDerecho.y -= 5;
		posicionLocalPiernaDerecho.z -= 0.25f;
		nuevaPiernaDerecha.transform.localPosition = posicionLocalPiernaDerecho;
		
		GameObject plantillaPierna2 = Plantilla_Cuerpo_Fuerte.transform.FindChild ("leg_buffed_right").gameObject;
		GameObject nuevaPiernaIzquierda = Instantiate (plantillaPierna2) as GameObject;
		nuevaPiernaIzquierda.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalPiernaIzquierdo.x++;
		posicionLocalPiernaIzquierdo.y -= 5;
		posicionLocalPiernaIzquierdo.z -= 0.25f;
		nuevaPiernaIzquierda.transform.localPosition = posicionLocalPiernaIzquierdo;
	}

	/// <summary>
	/// Uses separate right and left templates, with the same offsets as the other leg methods: x of
	/// -1 and +1, y of -5, z of -0.25.
	/// </summary>
	void PosicionarPiernaEscualido(ref Vector3 posicionLocalPiernaDerecho,ref Vector3 posicionLocalPiernaIzquierdo)
	{
		GameObject plantillaPierna = Plantilla_Cuerpo_Escualido.transform.FindChild ("leg_skinny_right").gameObject;
		GameObject nuevaPiernaDerecha = Instantiate (plantillaPierna) as GameObject;
		nuevaPiernaDerecha.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalPiernaDerecho.x--;
		posicionLocalPiernaDerecho.y -= 5;
		posicionLocalPiernaDerecho.z -= 0.25f;
		nuevaPiernaDerecha.transform.localPosition = posicionLocalPiernaDerecho;
		
		GameObject plantillaPierna2 = Plantilla_Cuerpo_Escualido.transform.FindChild ("leg_skinny_left").gameObject;
		GameObject nuevaPiernaIzquierda = Instantiate (plantillaPierna2) as GameObject;
		nuevaPiernaIzquierda.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalPiernaIzquierdo.x++;
		posicionLocalPiernaIzquierdo.y -= 5;
		posicionLocalPiernaIzquierdo.z -= 0.25f;
		nuevaPiernaIzquierda.transform.localPosition = posicionLocalPiernaIzquierdo;
	}

	/// <summary>
	/// Arms get no vertical offset. The right arm sits at (-1.5, 0, -0.25) and the left at (1.5, 0,
	/// -0.25), and all three arm variants use these same numbers.
	/// </summary>
	void PosicionarBrazoFuerte(ref Vector3 posicionLocalBrazoDerecho, ref Vector3 posicionLocalBrazoIzquierdo)
	{
		GameObject plantillaBrazo = Plantilla_Cuerpo_Fuerte.transform.FindChild ("arm_buffed_right").gameObject;
		GameObject nuevoBrazoDerecho = Instantiate (plantillaBrazo) as GameObject;
		nuevoBrazoDerecho.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalBrazoDerecho.x-= 1.5f;
		posicionLocalBrazoDerecho.z -= 0.25f;
		nuevoBrazoDerecho.transform.localPosition = posicionLocalBrazoDerecho;
		
		GameObject plantillaBrazo2 = Plantilla_Cuerpo_Fuerte.transform.FindChild ("arm_buffed_left").gameObject;
		GameObject nuevoBrazoIzquierdo = Instantiate (plantillaBrazo2) as GameObject;
		nuevoBrazoIzquierdo.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalBrazoIzquierdo.x+= 1.5f;
		posicionLocalBrazoIzquierdo.z -= 0.25f;
		nuevoBrazoIzquierdo.transform.localPosition = posicionLocalBrazoIzquierdo;
	}

	/// <summary>
	/// Takes the vector by value, so the shift applies to a copy; the moved copy is returned for
	/// the caller to store. The strong torso lands at (0, -3, 0).
	/// </summary>
	Vector3 PosicionarTorsoFuerte(Vector3 posicionLocalTorso)
	{
		GameObject plantilla = Plantilla_Cuerpo_Fuerte.transform.FindChild ("torso_buffed").gameObject;
		GameObject nuevoTorso = Instantiate (plantilla) as GameObject;
		nuevoTorso.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalTorso.y -= 3;
		
		nuevoTorso.transform.localPosition = posicionLocalTorso;
		
		return posicionLocalTorso;
	}

	/// <summary>
	/// Same offset as the strong torso, (0, -3, 0), using the skinny template.
	/// </summary>
	Vector3 PosicionarTorsoEscualido(Vector3 posicionLocalTorso)
	{
		GameObject plantilla = Plantilla_Cuerpo_Escualido.transform.FindChild ("torso_skinny").gameObject;
		GameObject nuevoTorso = Instantiate (plantilla) as GameObject;
		nuevoTorso.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalTorso.y -= 3;
		
		nuevoTorso.transform.localPosition = posicionLocalTorso;
		
		return posicionLocalTorso;
	}

	/// <summary>
	/// The medium torso sits half a unit higher than the other two, at (0, -2.5, 0).
	/// </summary>
	Vector3 PosicionarTorsoMedio(Vector3 posicionLocalTorso)
	{
		GameObject plantilla = Plantilla_Cuerpo_Medio.transform.FindChild ("torso_medium").gameObject;
		GameObject nuevoTorso = Instantiate (plantilla) as GameObject;
		nuevoTorso.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalTorso.y -= 2.5f;
		
		nuevoTorso.transform.localPosition = posicionLocalTorso;

		return posicionLocalTorso;
	}

	/// <summary>
	/// Same offsets as the strong arms, cloned from the medium template.
	/// </summary>
	void PosicionarBrazoMedio(ref Vector3 posicionLocalBrazoDerecho, ref Vector3 posicionLocalBrazoIzquierdo)
	{
		GameObject plantillaBrazo = Plantilla_Cuerpo_Medio.transform.FindChild ("arm_medium_right").gameObject;
		GameObject nuevoBrazoDerecho = Instantiate (plantillaBrazo) as GameObject;
		nuevoBrazoDerecho.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalBrazoDerecho.x-= 1.5f;
		posicionLocalBrazoDerecho.z -= 0.25f;
		nuevoBrazoDerecho.transform.localPosition = posicionLocalBrazoDerecho;
		
		GameObject plantillaBrazo2 = Plantilla_Cuerpo_Medio.transform.FindChild ("arm_medium_left").gameObject;
		GameObject nuevoBrazoIzquierdo = Instantiate (plantillaBrazo2) as GameObject;
		nuevoBrazoIzquierdo.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalBrazoIzquierdo.x+= 1.5f;
		posicionLocalBrazoIzquierdo.z -= 0.25f;
		nuevoBrazoIzquierdo.transform.localPosition = posicionLocalBrazoIzquierdo;	
	}

	/// <summary>
	/// Same offsets as the other arm variants, cloned from the skinny template.
	/// </summary>
	void PosicionarBrazoEscualido(ref Vector3 posicionLocalBrazoDerecho, ref Vector3 posicionLocalBrazoIzquierdo)
	{
		GameObject plantillaBrazo = Plantilla_Cuerpo_Escualido.transform.FindChild ("arm_skinny_right").gameObject;
		GameObject nuevoBrazoDerecho = Instantiate (plantillaBrazo) as GameObject;
		nuevoBrazoDerecho.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalBrazoDerecho.x-= 1.5f;
		posicionLocalBrazoDerecho.z -= 0.25f;
		nuevoBrazoDerecho.transform.localPosition = posicionLocalBrazoDerecho;
		
		GameObject plantillaBrazo2 = Plantilla_Cuerpo_Escualido.transform.FindChild ("arm_skinny_left").gameObject;
		GameObject nuevoBrazoIzquierdo = Instantiate (plantillaBrazo2) as GameObject;
		nuevoBrazoIzquierdo.transform.SetParent (PuntoCentralConstruccion.transform);
		posicionLocalBrazoIzquierdo.x+= 1.5f;
		posicionLocalBrazoIzquierdo.z -= 0.25f;
		nuevoBrazoIzquierdo.transform.localPosition = posicionLocalBrazoIzquierdo;
	}
}
