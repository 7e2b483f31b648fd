/*
 * Shows one home panel at a time, plays the home and roulette button animations, and spawns
 * roulette reward effects with a sound. Start runs the setup pass and then opens the player panel,
 * which needs no login. Panel switching is by GameObject name and shows every match while hiding
 * the rest. Other panels open only when LoginUnity.idUsuario is positive. Button animations run by
 * setting Animator bools. The roulette bools stay on until FuncionAnimacionBotonesRuleta_02 clears
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Animacion_Efectos_Scripts : MonoBehaviour {
	public AudioSource Sonidoextrellas;	
	public Animaciones AnimacionesBotonesHome;
	public Animaciones AnimacionesBotonRuleta;

	/// <summary>
	/// Panels are matched by their GameObject name, so each name here must equal the string passed
	/// to FuncionActivarPanel.
	/// </summary>
	public List<GameObject> PanelesHome = new List<GameObject>();

	public List<Animaciones> AnimacionesIconosCategoria = new List<Animaciones>();
	public List<Efectos> EfectosEspecioalesRuleta = new List<Efectos>();
	
	/// <summary>
	/// Indices 0 to 4 pair with effects 0 to 4; index 5 is shared by every effect from index 5
	/// upward.
	/// </summary>
	public List<Transform> PosEfectosRuleta = new List<Transform>();

	private void Start (){
		FuncionInicioAnimaciones();
		FuncionActivarPanel("Panel-Player");
	}

	private void Update (){
	}

	public void FuncionActivarPanel(string Nombre_Panel){

		// These two panels open without a login check; any other name goes through the login
		// branch below.
		if(Nombre_Panel.Equals("Panel-Player") || Nombre_Panel.Equals("Panel-Opciones")){			
			for (int a = 0; a <= PanelesHome.Count - 1; a++){
				if(Nombre_Panel.Equals(PanelesHome[a].name)){
					if(PanelesHome[a] != null){
						PanelesHome[a].SetActive(true);					
					}
				}else{
					if(PanelesHome[a] != null){
						PanelesHome[a].SetActive(false);					
					}
				}
			}
		}else{
			// If the name matches no panel, every panel is hidden.
			if(LoginUnity.idUsuario > 0){
				
				for (int a = 0; a <= PanelesHome.Count - 1; a++){
					if(Nombre_Panel.Equals(PanelesHome[a].name)){
						if(PanelesHome[a] != null){
							PanelesHome[a].SetActive(true);					
						}
					}else{
						if(PanelesHome[a] != null){
							PanelesHome[a].SetActive(false);
						}
					}
				}

			}else{
				// Without a logged-in user, no panel changes and a native alert is shown instead,
				// with the message given in both Spanish and English.
				IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma("", "Para disfrutar de todo nuestro contenido inicia sesión.", "", "To enjoy all our content log in."));
			}
		}		
	}

	public void FuncionAnimacionBotonesInicio(int ID_Boton){
		// Exactly one of the four bools ends true, e.g. 3 sets "03" and clears the rest; any ID
		// outside 1 to 4 changes nothing.
		if(ID_Boton == 1){
			AnimacionesBotonesHome.Animacion.SetBool("01", true);
			AnimacionesBotonesHome.Animacion.SetBool("02", false);
			AnimacionesBotonesHome.Animacion.SetBool("03", false);
			AnimacionesBotonesHome.Animacion.SetBool("04", false);
		}else if(ID_Boton == 2){
			AnimacionesBotonesHome.Animacion.SetBool("01", false);
			AnimacionesBotonesHome.Animacion.SetBool("02", true);
			AnimacionesBotonesHome.Animacion.SetBool("03", false);
			AnimacionesBotonesHome.Animacion.SetBool("04", false);
		}else if(ID_Boton ==3){
			AnimacionesBotonesHome.Animacion.SetBool("01", false);
			AnimacionesBotonesHome.Animacion.SetBool("02", false);
			AnimacionesBotonesHome.Animacion.SetBool("03", true);
			AnimacionesBotonesHome.Animacion.SetBool("04", false);
		}else if (ID_Boton == 4){
			AnimacionesBotonesHome.Animacion.SetBool("01", false);
			AnimacionesBotonesHome.Animacion.SetBool("02", false);
			AnimacionesBotonesHome.Animacion.SetBool("03", false);
			AnimacionesBotonesHome.Animacion.SetBool("04", true);
		}
	}

	/// <summary>
	/// Sets one option bool without clearing the others, so call FuncionAnimacionBotonesRuleta_02
	/// first to reset a previous choice.
	/// </summary>
	public void FuncionAnimacionBotonesRuleta_01(int Opcion){
		if(Opcion == 1){
			AnimacionesBotonRuleta.Animacion.SetBool ("Opcion-01", true);
		}else if(Opcion == 2){
			AnimacionesBotonRuleta.Animacion.SetBool ("Opcion-02", true);
		}else if(Opcion == 3){
			AnimacionesBotonRuleta.Animacion.SetBool ("Opcion-03", true);
		}
	}

	public void FuncionAnimacionBotonesRuleta_02(){

		AnimacionesBotonRuleta.Animacion.SetBool("Opcion-01", false);
		AnimacionesBotonRuleta.Animacion.SetBool("Opcion-02", false);
		AnimacionesBotonRuleta.Animacion.SetBool("Opcion-03", false);

	}

	public void FuncionInicioAnimaciones(){
		if(AnimacionesBotonesHome.Animacion != null){
			AnimacionesBotonesHome.Animacion.GetComponent<Animator>();
		}

		if(AnimacionesBotonRuleta.Animacion != null){
			AnimacionesBotonRuleta.Animacion.GetComponent<Animator>();
		}

		for (int a = 0; a <= AnimacionesIconosCategoria.Count - 1; a++){
			if(AnimacionesIconosCategoria[a].Animacion != null){
				AnimacionesIconosCategoria[a].Animacion.GetComponent<Animator>();
			}
		}
	}
	
	public void FuncionGenerarEfectosRuletayDiamantes(int ID_Efectos){

		// The loop only finds the entry at index ID_Efectos, so a negative ID, or one at or above
		// the effect count, spawns nothing and plays no sound.
		for (int a = 0; a < EfectosEspecioalesRuleta.Count; a++){
			if(a == ID_Efectos){

				if(ID_Efectos >= 0 && ID_Efectos <= 4){

					Instantiate(EfectosEspecioalesRuleta[a].Efecto, PosEfectosRuleta[a].position , Quaternion.identity);

				}else if(ID_Efectos >= 5){

					// For example, ID 7 with eight or more effects spawns effect 7 at
					// PosEfectosRuleta[5].
					Instantiate(EfectosEspecioalesRuleta[a].Efecto, PosEfectosRuleta[5].position , Quaternion.identity);

				}

				Sonidoextrellas.Play();

				break;
			}
		}
	}
}
