/*
 * Runs a roulette quiz round in Unity: a spin lands on one of seven slots, each slot maps to a
 * question category or a special event, and a random question from that category is drawn from
 * shared static pools in QuizScript. Spins come either from the physical wheel, which Update slows
 * frame by frame and then measures, or from btn_new_ruleta, which picks a slot at random after a
 * delay. Both paths go through funcionVerificacionRuleta, whose delayed coroutine calls
 * Asignar_Pregunta; Respuesta then scores the answer into DS counters, and FuncionBotonesPaneles
 * moves the player through the panels. Permiso is the spin lock shared by these steps, and
 * CantidadPuntosDiamante (0 to 3) decides when the diamond bonus round starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable grouping of profile and performance UI references, so a field of this type shows
/// its labels and images as one block in the Inspector.
/// </summary>
[System.Serializable]
public class TextosUIs
{
    public Text NombreUsuario;
    public Text RangoUsuario;
    public Text CantClientes, CantCrecimiento, CantCarisma;
    public Image FotoPerfil, ImagenRango;
    public Text NombreUsuarioDesempeño, RangoUsuarioDesempeño, CantPreguntasBien, CantPreguntasMal;
    public Text PorcentajeCrecimiento, PorcentajeAdquisicion, PorcentajeReclutamiento, PorcentajeTrabajoEquipo,
        PorcentajeLiderazgo;
    public Image ImagenRangoDesempeño;
    public Text CantidadMonedad, CantidadMerlines,rango_crecimiento,rango_clientes,rango_carisma;
}

/// <summary>
/// Holds the state of a single round (current question, correct answer, card category, spin flags)
/// in instance fields that the spin, question, aid and answer methods all read and write.
/// </summary>
public class GameManager : MonoBehaviour
{
	public bool JUEGORULETA;
	/// <summary>
	/// Image on the alternative wheel; its sprite is swapped to the one for the randomly chosen
	/// slot.
	/// </summary>
	public Image NewRuleta;
	public AudioSource sonidoruleta;
    /// <summary>
    /// Indexed by slot number from Random.Range(0, 7), so it needs at least seven sprites in slot
    /// order 0 to 6.
    /// </summary>
    public List<Sprite> PosNewRuleta = new List<Sprite>();
    
    public static string usuario;
    /// <summary>
    /// Lanzar and swiche are both set by btn_ruleta and cleared by Update after the landing scan,
    /// so the scan runs once per physical spin.
    /// </summary>
    bool Lanzar;
    bool swiche;
    /// <summary>
    /// Reference point on the wheel's pointer; the slot marker vertically closest to it is taken as
    /// the landing slot.
    /// </summary>
    public Transform Pos_Evaluacion;
    /// <summary>
    /// Slot markers whose list index is the slot number passed to funcionVerificacionRuleta (0 to
    /// 6).
    /// </summary>
    public List<Transform> Pos_Ruleta = new List<Transform>();
    /// <summary>
    /// Indexed by the category sprite ID (0 to 5 and 7 are used below), so it needs at least eight
    /// colors.
    /// </summary>
    public List<Color> ColoresTarjetas = new List<Color>();
    /// <summary>
    /// Indexed by CantidadPuntosDiamante, which the code keeps between 0 and 3, so four sprites are
    /// needed.
    /// </summary>
    public List<Sprite> Diamantes = new List<Sprite>();
    public List<Sprite> Premios = new List<Sprite>();
    /// <summary>
    /// True for a normal category card, false for the diamond bonus or explosive loss question;
    /// Respuesta grants the prize only when it is false.
    /// </summary>
    bool tipopregunta;
    public GameObject PanelIntermedio, PanelPregunta, PanelEleccion, PanelInformacion, PanelPremio,PanelBloqueo;
    public Image ColorCategoria, CantidadDImante, ImagenCategoria, IconoPremio;

    public Animator Categorias;
    public Transform Ruleta;

    public VariablesTextuales Texto;
    public VariablesNumericas Numeros;
    /// <summary>
    /// Spin lock: cleared when a spin starts and set again by the "intermedio" panel button or by
    /// the explosive loss slot.
    /// </summary>
    bool Permiso = true;
    DatosScripts DS;
    Animacion_Efectos_Scripts animaciones_efectos;
    SonidosyCamaraScripst sonidos_camara_efectos;
    private RelojPreguntaScript Cronometro;
    public Button btn_ayuda_cambio, btn_ayuda_elimina;
    public QuizScript quizScript;
    public GameObject panelconexion;
    /// <summary>
    /// Prize chosen in FuncionSeleccionPremio (0 clients, 1 personal growth, 2 charisma), paid out
    /// by Respuesta after a correct bonus answer.
    /// </summary>
    int tipopremio;
    public static bool aux_ads;
    public static int contadorADS = 0;

    /// <summary>
    /// rCorrecta is compared with the trimmed text of the pressed button in Respuesta and with
    /// button labels in the eliminate aid.
    /// </summary>
    public string pregunta, r1, r2, r3, r4, rCorrecta, respuestaUsuario;

    public List<GameObject> botonesrespuesta = new List<GameObject>();
    /// <summary>
    /// Type of the current question: 1 for multiple choice, 2 for true/false; the eliminate aid
    /// only works when it is 1.
    /// </summary>
    public int MoF_V;

    /// <summary>
    /// Scratch lists refilled on each draw with the pool questions of the requested category.
    /// </summary>
    private List<QuizListScript> TempoABC = new List<QuizListScript>();
    private List<QuizListFalsoVerdadero> TempoFoV = new List<QuizListFalsoVerdadero>();
    private List<QuizListSorteo> TempoAzar = new List<QuizListSorteo>();

    /// <summary>
    /// Caches the scene's helper objects by type; every later method depends on these references
    /// being found.
    /// </summary>
    private void Start()
    {
        Permiso = true;
        DS = FindObjectOfType<DatosScripts>();
        animaciones_efectos = FindObjectOfType<Animacion_Efectos_Scripts>();
        sonidos_camara_efectos = FindObjectOfType<SonidosyCamaraScripst>();
        Cronometro = FindObjectOfType<RelojPreguntaScript>();
        // Landing threshold: a slot marker only counts as the landing slot if it is closer than
        // this many units vertically.
        Numeros.Numero_Disatancia_Minima = 100;
        // A saved diamond total of 3 starts the bonus round as soon as the scene loads.
        if (DS != null)
        {
            FuncionVerificarDiamantes();
        }
    }



    /// <summary>
    /// Drives the physical wheel: while speed is positive the wheel turns and slows, and on the
    /// first frame at zero the landing slot is measured.
    /// </summary>
    void Update()
    {
        if (Numeros.Numero_Velocidad_Rotacion > 0)
        {
            // Speed drops by one per frame, not per second, so a start speed of 400 means 400
            // frames of spin at any frame rate.
            Numeros.Numero_Velocidad_Rotacion--;
            // Multiplying by -1 turns the wheel clockwise around the Z axis, scaled by frame time.
            Ruleta.Rotate(Numeros.Numero_Velocidad_Rotacion * Vector3.forward * -1 * Time.deltaTime);
        }
        else
        {
            if (swiche && Lanzar)
            {
                
                for (int i = 0; i < Pos_Ruleta.Count; i++)
                {
                    // Keeps the smallest vertical gap seen; e.g. gaps of 40, 12 and 75 leave index
                    // 1 as Numero_posMinima. If no gap is under 100, the index from the previous
                    // spin stays.
                    if (Numeros.Numero_Disatancia_Minima > Mathf.Abs(Pos_Ruleta[i].position.y - Pos_Evaluacion.position.y))
                    {
                        Numeros.Numero_Disatancia_Minima =
                            Mathf.Abs(Pos_Ruleta[i].position.y - Pos_Evaluacion.position.y);
                        Numeros.Numero_posMinima = i;
                    }
                    
                }
                // The flags are cleared right after, so the result is applied only once even
                // though Update keeps running at speed zero.
                funcionVerificacionRuleta(Numeros.Numero_posMinima);
                swiche = false;
                Lanzar = false;
            }
            
        }
    }


    /// <summary>
    /// Alternative wheel: plays the spin sound, locks spinning and resolves the slot after 2.5
    /// seconds.
    /// </summary>
    public void btn_new_ruleta()
    {
        if (Permiso)
        {
	        sonidoruleta.Play();
            Permiso = false;
            StartCoroutine(desactivargiro(2.5f));
        }
       
    }


    IEnumerator desactivargiro(float tiempo)
    {
        yield return new WaitForSeconds(tiempo);
        // Integer Random.Range excludes the upper bound, so this yields slot 0 to 6 with equal
        // chance.
        int rnd = UnityEngine.Random.Range(0, 7);
        NewRuleta.sprite = PosNewRuleta[rnd];
        funcionVerificacionRuleta(rnd);
    }
    /// <summary>
    /// Starts a physical spin; Update does the turning and the landing test.
    /// </summary>
    public void btn_ruleta()
    {
        if (Permiso)
        {
            Lanzar = true;
            swiche = true;
            // Resets the landing threshold, because the previous scan left it at the last minimum
            // gap.
            Numeros.Numero_Disatancia_Minima = 100;
            // Integer range, so the start speed is 300 to 499 and the spin lasts that many frames.
            Numeros.Numero_Velocidad_Rotacion = UnityEngine.Random.Range(300,500);
            Permiso = false;


        }

    }

    /// <summary>
    /// Copies the user's counters from DS to the HUD labels and picks the diamond sprite by the
    /// current diamond total.
    /// </summary>
    public void funcionasignardatos()
    {
        if (DS != null)
        {
            Texto.lbl_monedas.text = DS.DatosUsuarioNumericos.CantidadMonedas.ToString();
            Texto.lbl_clienbtes.text = DS.DatosUsuarioNumericos.CantidadClientes.ToString();
            Texto.lbl_crecimiento.text = DS.DatosUsuarioNumericos.CantidadCrecimientoPersonal.ToString();
            Texto.lbl_carisma.text = DS.DatosUsuarioNumericos.CantidadCarisma.ToString();
            Texto.lbl_tiempo.text = DS.DatosUsuarioNumericos.CantidadAyudaTiempo.ToString();
            Texto.lbl_cambio.text = DS.DatosUsuarioNumericos.CantidadAyudaCambio.ToString();
            Texto.lbl_elimina.text = DS.DatosUsuarioNumericos.CantidadAyudadElimina.ToString();
            // The diamond total is converted to an index into Diamantes, e.g. 2 points shows
            // Diamantes[2].
            CantidadDImante.sprite =
                Diamantes[Convert.ToInt32(DS.DatosUsuarioNumericos.CantidadPuntosDiamante)];
        }
    }
    /// <summary>
    /// Refreshes the HUD and, when the diamond total is exactly 3, starts the bonus round.
    /// </summary>
    void FuncionVerificarDiamantes()
    {

        if (DS != null)
        {
            funcionasignardatos();
            if (DS.DatosUsuarioNumericos.CantidadPuntosDiamante == 3)
            {
                Texto.lbl_nombre_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Bono Diamante", "" , "Diamond bonus");
                Texto.lbl_categoria_pregunta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Bono Diamante","" ,"Diamond bonus");
                animaciones_efectos.FuncionGenerarEfectosRuletayDiamantes(5);
                // Bonus question: a random category 1 to 5 (upper bound excluded), card color 5,
                // and Tipo false so it is marked as a bonus question.
                StartCoroutine(FuncionMostrarPanelIntermedioyAsignarPregunta(2, UnityEngine.Random.Range(1, 6),5, false));
                // Opens the intermediate panel at 1.5 s, before the question is assigned at 2 s,
                // because the call above passes Tipo false and does not open it.
                StartCoroutine(FuncionMostrarPanelDiamanteyBomba(1.5f, 5));
            }


        }
    }

    /// <summary>
    /// After the delay, opens the intermediate panel only for normal cards (Tipo true), colors the
    /// card, records the card type and draws the question.
    /// </summary>
    IEnumerator FuncionMostrarPanelIntermedioyAsignarPregunta(float Tiempo, int ID_categoria_Pregunta,int ID_categoria_sprite,bool Tipo)
    {
        yield return new WaitForSeconds(Tiempo);
        if (Tipo)
        {
            PanelIntermedio.SetActive(true);
            Categorias.SetInteger("ID", ID_categoria_sprite);
        }
        // Color index is the sprite ID, not the question category; e.g. the leadership slot passes
        // question category 3 with sprite ID 2.
        ColorCategoria.color = ColoresTarjetas[ID_categoria_sprite];
        tipopregunta = Tipo;
        Asignar_Pregunta(ID_categoria_Pregunta);

    }

    /// <summary>
    /// Opens the intermediate panel and sets the category animation after a delay, for the bonus
    /// round, whose question coroutine does not do so itself.
    /// </summary>
    IEnumerator FuncionMostrarPanelDiamanteyBomba(float Tiempo, int ID_categoria_sprite)
    {

        yield return new WaitForSeconds(Tiempo);
        PanelIntermedio.SetActive(true);
        Categorias.SetInteger("ID", ID_categoria_sprite);

    }

    /// <summary>
    /// Sets the prize icon and title for premio 0, 1 or 2 and adds 10 coins at once; the matching
    /// +10 stat is granted later by Respuesta only if the bonus question is answered correctly.
    /// </summary>
    public void FuncionSeleccionPremio(int premio)
    {
        IconoPremio.sprite = Premios[premio];
        tipopremio = premio;

        if (premio == 0)
        {
	        
               Texto.lbl_titulo_premio.text = HSClass.cambiarIdioma(Texto.lbl_titulo_premio.text, "10 Socios Comerciales y 10 Monedas", "" , "10 Business Partners and 10 Coins");
            
        }
        else if (premio == 1)
        {
            Texto.lbl_titulo_premio.text = HSClass.cambiarIdioma(Texto.lbl_titulo_premio.text, "10 puntos de Crecimiento Personal y 10 Monedas", "" , "Personal Growth 10 points and 10 Coins");
        }
        else if (premio == 2)
        {
            Texto.lbl_titulo_premio.text = HSClass.cambiarIdioma(Texto.lbl_titulo_premio.text, "10 puntos de Carisma y 10 Monedas", "" , "Charisma 10 points and 10 Coins");
        }
        DS.DatosUsuarioNumericos.CantidadMonedas += 10;
    }
    /// <summary>
    /// Maps a slot index to its event. Slots 0, 1, 2, 5 and 6 are category cards (question
    /// categories 4, 5, 3, 2 and 1); slot 3 is the explosive loss and slot 4 is the diamond bonus.
    /// </summary>
    private void funcionVerificacionRuleta(int evaluador)
    {
        if (evaluador == 0)
        {
            Texto.lbl_nombre_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Reclutamiento","" ,"Recruitment");
            // The category label is built from the card name label that was set just above, so
            // these two lines must stay in this order.
            Texto.lbl_categoria_pregunta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Reclutamiento","","Recruitment");

            animaciones_efectos.FuncionGenerarEfectosRuletayDiamantes(0);
            StartCoroutine(FuncionMostrarPanelIntermedioyAsignarPregunta(2, 4,0, true));
        }
        else if (evaluador == 1)
        {
            Texto.lbl_nombre_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Adquisición de Clientes","" ,"Customer Acquisition");
            Texto.lbl_categoria_pregunta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Adquisición de Clientes","" ,"Customer Acquisition");
            animaciones_efectos.FuncionGenerarEfectosRuletayDiamantes(1);
            StartCoroutine(FuncionMostrarPanelIntermedioyAsignarPregunta(2, 5, 3, true));
        }
        else if (evaluador == 2)
        {
            Texto.lbl_nombre_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Liderazgo","","Leadership");
            Texto.lbl_categoria_pregunta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Liderazgo","" ,"Leadership");
            animaciones_efectos.FuncionGenerarEfectosRuletayDiamantes(2);
            StartCoroutine(FuncionMostrarPanelIntermedioyAsignarPregunta(2, 3, 2, true));
        }
        else if (evaluador == 3)
        {
            // Explosive loss: feedback effects, spin unlocked at once and diamond total reset to 0
            // when DS is present.
            Texto.lbl_nombre_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Pérdida Explosiva", "" ,"Explosive loss");
            if (DS != null)
            {
                sonidos_camara_efectos.FuncionAsignarVibracion();
                sonidos_camara_efectos.FuncionTocarSonido(3);
                animaciones_efectos.FuncionGenerarEfectosRuletayDiamantes(7);
                Permiso = true;
                DS.DatosUsuarioNumericos.CantidadPuntosDiamante = 0;
            }
            
            // Also draws a question from a random category 1 to 5 with sprite ID 7, marked as a
            // non-normal card (Tipo false) so the intermediate panel is not opened by that
            // coroutine.
            int rnd = UnityEngine.Random.Range(1, 6);
            StartCoroutine(FuncionMostrarPanelIntermedioyAsignarPregunta(2, rnd, 7, false));
            // With diamonds now 0 this only refreshes the HUD.
            FuncionVerificarDiamantes();
        }
        else if (evaluador == 4)
        {
            Texto.lbl_nombre_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Bono Diamante", "" , "Diamond bonus");
            Texto.lbl_categoria_pregunta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Bono Diamante", "" , "Diamond bonus");
            if (DS != null)
            {
                // Setting the total to 3 makes the call below start the bonus round right away.
                DS.DatosUsuarioNumericos.CantidadPuntosDiamante = 3;
            }
            FuncionVerificarDiamantes();
        }
        else if (evaluador == 5)
        {
            Texto.lbl_nombre_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Construcción de Equipo","" ,"Team building");
            Texto.lbl_categoria_pregunta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Construcción de Equipo","" ,"Team building");
            animaciones_efectos.FuncionGenerarEfectosRuletayDiamantes(3);
            StartCoroutine(FuncionMostrarPanelIntermedioyAsignarPregunta(2, 2, 1,true));
        }
        else if (evaluador == 6)
        {
            Texto.lbl_nombre_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Crecimiento Personal","","Personal growth");
            Texto.lbl_categoria_pregunta.text = HSClass.cambiarIdioma(Texto.lbl_nombre_tarjeta.text, "Crecimiento Personal", "","Personal growth");
            animaciones_efectos.FuncionGenerarEfectosRuletayDiamantes(4);
            StartCoroutine(FuncionMostrarPanelIntermedioyAsignarPregunta(2, 1, 4, true));
        }
        // User data is sent after every slot result, including the diamond changes made above.
        DatosScripts.instance.FuncionEnviarDadosUsuario();
        // Logs the marker name at Numero_posMinima, which only the physical wheel scan in Update
        // sets.
        print(Pos_Ruleta[Numeros.Numero_posMinima].gameObject.name);
    }
    

    /// <summary>
    /// Draws one question of category ID_Categoria from the shared static pools, fills the question
    /// and answer labels, and removes the drawn question from its pool so it is not repeated until
    /// a refill.
    /// </summary>
    public void Asignar_Pregunta(int ID_Categoria)
    {


        // Integer range 1 to 2: an even chance of a multiple-choice or a true/false question.
        int Num_P_R = UnityEngine.Random.Range(1, 3);

        if (Num_P_R == 1)  // quiz multiple
        {
            MoF_V = Num_P_R;

            // All four answer buttons are shown again, since the eliminate aid or a true/false
            // question may have hidden some.
            botonesrespuesta[0].SetActive(true);
            botonesrespuesta[1].SetActive(true);
            botonesrespuesta[2].SetActive(true);
            botonesrespuesta[3].SetActive(true);


            // A card whose category has no question of this type left in the shared pool refills
            // the pool from the full list first, so the draw below always finds one.
            if (!QuizScript.StaticPreguntaMultiple.Exists(a => a.categoria == ID_Categoria))
            {
                QuizScript.StaticPreguntaMultiple.Clear();
                quizScript.funcionclonarlista_01();
            }

            // Precondition: the full question list must hold at least one question of this
            // category; otherwise TempoABC stays empty and the index below is out of range.
            TempoABC.Clear();
            foreach (var a in QuizScript.StaticPreguntaMultiple)
            {
                if (a.categoria == ID_Categoria)
                {
                    TempoABC.Add(a);

                }

            }

            // Random.Range with ints excludes the upper bound, so this picks 0 to Count-1.
            Num_P_R = UnityEngine.Random.Range(0, TempoABC.Count);



            // Question and answers are copied into fields because Respuesta and the aids read them
            // after this call returns.
            pregunta = TempoABC[Num_P_R].Pregunta;

            if (Texto.lbl_pregunta != null)
            {
                Texto.lbl_pregunta.text = pregunta;
            }


            r1 = TempoABC[Num_P_R].respuesta1;
            r2 = TempoABC[Num_P_R].respuesta2;
            r3 = TempoABC[Num_P_R].respuesta3;
            r4 = TempoABC[Num_P_R].respuesta4;



            for (int z = 0; z < 4; z++)
            {
                switch (z)
                {
                    case 0:
                        Texto.lbl_btn_respuestas[z].text = r1;
                        break;
                    case 1:
                        Texto.lbl_btn_respuestas[z].text = r2;
                        break;
                    case 2:
                        Texto.lbl_btn_respuestas[z].text = r3;
                        break;
                    case 3:
                        Texto.lbl_btn_respuestas[z].text = r4;
                        break;
                    default:
                        break;
                }
            }



            // The correct answer must match one button label exactly, since Respuesta compares the
            // trimmed pressed text to it.
            rCorrecta = TempoABC[Num_P_R].RespuestaCorrecta;

            Texto.lbl_contenido_tarjeta.text = TempoABC[Num_P_R].InformacionPregunta;

            // Stored so the change-question aid redraws in the same category and Respuesta credits
            // the right statistic.
            Numeros.Numero_Categoria_Tarjeta = ID_Categoria;
            print("static: " + QuizScript.StaticPreguntaMultiple.Count);
            // Removes the first pool entry with the same question text; the break is needed
            // because continuing a foreach over a List after Remove throws
            // InvalidOperationException.
            foreach (var d in QuizScript.StaticPreguntaMultiple)
            {

                if (d.Pregunta.Equals(pregunta))
                {
                    QuizScript.StaticPreguntaMultiple.Remove(d);

                    break;
                }
            }
        }




        else if (Num_P_R == 2) // falso o verdadero
        {

            // True/false uses only the first two buttons; the other two are hidden and their
            // labels blanked.
            MoF_V = Num_P_R;

            botonesrespuesta[0].SetActive(true);
            botonesrespuesta[1].SetActive(true);
            botonesrespuesta[2].SetActive(false);
            botonesrespuesta[3].SetActive(false);

            // Same category-empty refill as the multiple-choice branch, on the true/false pool.
            if (!QuizScript.StaticPreguntaFoV.Exists(a => a.categoria == ID_Categoria))
            {
                QuizScript.StaticPreguntaFoV.Clear();
                quizScript.funcionclonarlista_02();
            }

            TempoFoV.Clear();
            foreach (var a in QuizScript.StaticPreguntaFoV)
            {
                if (a.categoria == ID_Categoria)
                {
                    TempoFoV.Add(a);

                }

            }

            // Same pick over the true/false questions of this category.
            Num_P_R = UnityEngine.Random.Range(0, TempoFoV.Count);
            pregunta = TempoFoV[Num_P_R].Pregunta;


            if (Texto.lbl_pregunta != null)
            {
                Texto.lbl_pregunta.text = pregunta;
            }

            // Button 0 gets the false text and button 1 the true text.
            r1 = TempoFoV[Num_P_R].falso;
            r2 = TempoFoV[Num_P_R].verdadero;
            r3 = string.Empty;
            r4 = string.Empty;

            for (int z = 0; z < 4; z++)
            {
                switch (z)
                {
                    case 0:
                        Texto.lbl_btn_respuestas[z].text = r1;
                        break;
                    case 1:
                        Texto.lbl_btn_respuestas[z].text = r2;
                        break;
                    case 2:
                        Texto.lbl_btn_respuestas[z].text = string.Empty;
                        break;
                    case 3:
                        Texto.lbl_btn_respuestas[z].text = string.Empty;
                        break;
                    default:
                        break;
                }
            }



            rCorrecta = TempoFoV[Num_P_R].RespuestaCorrecta;

            Texto.lbl_contenido_tarjeta.text = TempoFoV[Num_P_R].InformacionPregunta;

            Numeros.Numero_Categoria_Tarjeta = ID_Categoria;


            // Same removal by question text, with the same break before the enumeration continues.
            foreach (var d in QuizScript.StaticPreguntaFoV)
            {

                if (d.Pregunta.Equals(pregunta))
                {

                    QuizScript.StaticPreguntaFoV.Remove(d);
                    break;
                }
            }
        }

        // Refills each pool once it is down to one item or none.
        if (QuizScript.StaticPreguntaMultiple.Count <= 1)
        {
            quizScript.funcionclonarlista_01();

        }
        if (QuizScript.StaticPreguntaFoV.Count <= 1)
        {
            quizScript.funcionclonarlista_02();

        }
    }



    #region Ayudas

    /// <summary>
    /// Change-question aid: costs one use, redraws a question in the current card's category (the
    /// type is drawn again and may switch), and blocks input for one second.
    /// </summary>
    public void FuncionAyudaCambioPregunta()
    {
        if (DS != null)
        {
            if (btn_ayuda_cambio != null)
            {
                // The button is disabled even when no uses are left; Respuesta enables it again.
                btn_ayuda_cambio.interactable = false;
            }
            if (DS.DatosUsuarioNumericos.CantidadAyudaCambio > 0)
                
            {
                PanelBloqueo.SetActive(true);
                DS.DatosUsuarioNumericos.CantidadAyudaCambio -= 1;
                // Must come after the decrement so the data sent next already holds the reduced
                // count.
                Asignar_Pregunta(Numeros.Numero_Categoria_Tarjeta);
                DatosScripts.instance.FuncionEnviarDadosUsuario();

            }
            else
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma("","No tienes Esta Ayuda.","","You do not have this help."));
            }

            // Runs in both branches, so the blocker panel is always hidden again after one second.
            StartCoroutine(IEpanelbloqueo(1));


        }
        funcionasignardatos();
    }

    /// <summary>
    /// Hides the input blocker after the given number of seconds.
    /// </summary>
    IEnumerator IEpanelbloqueo(float tiempo)
    {
        yield return new WaitForSeconds(tiempo);
        PanelBloqueo.SetActive(false);
            
    }

    /// <summary>
    /// Eliminate aid: on a multiple-choice question, hides two wrong answer buttons at random for
    /// one use.
    /// </summary>
    public void FuncionAyudaEliminaRespuestasMalas()
    {
        int contadorRes = 2;
        
        if (DS != null)
        {
            // MoF_V is 0 until a question has been drawn, so before that this shows the
            // not-available message.
            if (MoF_V == 1)
            {
                if (btn_ayuda_elimina != null)
                {
                    btn_ayuda_elimina.interactable = false;
                }
                if (DS.DatosUsuarioNumericos.CantidadAyudadElimina > 0)
                {
                    PanelBloqueo.SetActive(true);
                    DS.DatosUsuarioNumericos.CantidadAyudadElimina -= 1;
                    
                    
	                // Probes random buttons until two active buttons whose label differs from
	                // rCorrecta are hidden; with four buttons and one correct answer there are
	                // three candidates, so the loop ends. It needs at least two such buttons to
	                // end.
	                while (contadorRes > 0)
	                {
		                int rnd = UnityEngine.Random.Range(0, botonesrespuesta.Count);
		                
		                if (botonesrespuesta[rnd].activeInHierarchy)
		                {
			                // Compares the button's child Text label with the correct answer
			                // without trimming.
			                if (botonesrespuesta[rnd].GetComponentInChildren<Text>().text != rCorrecta)
			                {
				                botonesrespuesta[rnd].SetActive(false);
				                contadorRes--;
			                }
		                }
	                }
	                
	                
                    DatosScripts.instance.FuncionEnviarDadosUsuario();

                }
                else
                {
	                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma("","No tienes Esta Ayuda.","","You do not have this help."));
                }
            }
            else
            {
	            IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma("","Esta ayuda no funciona en este tipo de preguntas.","","This aid does not work on these questions."));
            }
            StartCoroutine(IEpanelbloqueo(1));

        }
        funcionasignardatos();
    }
    #endregion

    /// <summary>
    /// Scores the pressed answer: updates correct/wrong counters, diamonds, prizes and per-category
    /// statistics, then sends the data and closes the intermediate panel.
    /// </summary>
    public void Respuesta(Text respuesta)
    {
        // Re-enables both aids that were disabled when used on the previous question.
        btn_ayuda_elimina.interactable = true;
        btn_ayuda_cambio.interactable = true;
        respuestaUsuario = respuesta.text;
   
        Cronometro.reinicioTiempo();

        // A positive user id hides the connection panel.
        if (LoginUnity.idUsuario > 0)
        {
            panelconexion.SetActive(false);
        }
        else
        {
            
        }

        // Leading and trailing spaces on the button text are ignored; rCorrecta itself is compared
        // as stored.
        if (respuestaUsuario.Trim().Equals(rCorrecta))
        {
            if (DS != null)
            {
                // Caps the diamond total at 3; e.g. at 2 a correct answer makes 3, at 3 it stays
                // 3.
                if (DS.DatosUsuarioNumericos.CantidadPuntosDiamante < 3)
                {
                    DS.DatosUsuarioNumericos.CantidadPuntosDiamante += 1;
	                
                }
                DS.DatosUsuarioNumericos.CantidadPreguntasBien += 1;
	            
	            
                // On a bonus question (tipopregunta false) with 3 diamonds, the diamonds are spent
                // and the chosen prize is paid; a normal card reaching 3 instead opens the
                // information panel, and the bonus starts when that panel is closed.
                if (DS.DatosUsuarioNumericos.CantidadPuntosDiamante >= 3 && !tipopregunta)
                {
                    DS.DatosUsuarioNumericos.CantidadPuntosDiamante = 0;
                    if (tipopremio == 0)
                    {
                        DS.DatosUsuarioNumericos.CantidadClientes += 10;
                    }
                    else if (tipopremio == 1)
                    {
                        DS.DatosUsuarioNumericos.CantidadCrecimientoPersonal += 10;
                    }
                    else if (tipopremio == 2)
                    {
                        DS.DatosUsuarioNumericos.CantidadCarisma += 10;
                    }

                }
                else
                {
                    PanelInformacion.SetActive(true);
                }

                // Category numbers match the question categories used in
                // funcionVerificacionRuleta: 1 personal growth, 2 team work, 3 leadership, 4
                // recruitment, 5 customer acquisition.
                if (Numeros.Numero_Categoria_Tarjeta == 1)
                {
                    DS.DatosUsuarioNumericos.CantidadPreguntasCrecimientoPersonal += 1;
                    // The total is recounted from both full lists on each correct answer and
                    // passed with the correct count to DS; e.g. 20 questions and 5 correct passes
                    // (20, 5).
                    DS.DatosUsuarioNumericos.CantidadTotalCrecimientoPersonal = funcioncontarpreguntasporcategoria(1);
                    DS.DatosUsuarioNumericos.PorcentajeCrecimientoPersonal =
                        DS.FuncionCalculoPorcentajeCategoria(DS.DatosUsuarioNumericos.CantidadTotalCrecimientoPersonal,
                            DS.DatosUsuarioNumericos.CantidadPreguntasCrecimientoPersonal);
                }
                else if (Numeros.Numero_Categoria_Tarjeta == 5)
                {
                    DS.DatosUsuarioNumericos.CantidadPreguntasAdquisicionClientes += 1;
                    DS.DatosUsuarioNumericos.CantidadTotalAdquisicionClientes = funcioncontarpreguntasporcategoria(5);
                    DS.DatosUsuarioNumericos.PorcentajeAdquisiciondeClientes =
                        DS.FuncionCalculoPorcentajeCategoria(DS.DatosUsuarioNumericos.CantidadTotalAdquisicionClientes,
                            DS.DatosUsuarioNumericos.CantidadPreguntasAdquisicionClientes);
                }
                else if (Numeros.Numero_Categoria_Tarjeta == 3)
                {
                    DS.DatosUsuarioNumericos.CantidadPreguntasLiderazgo += 1;
                    DS.DatosUsuarioNumericos.CantidadTotalLiderazgo = funcioncontarpreguntasporcategoria(3);
                    DS.DatosUsuarioNumericos.PorcentajeLiderazgo =
                        DS.FuncionCalculoPorcentajeCategoria(DS.DatosUsuarioNumericos.CantidadTotalLiderazgo,
                            DS.DatosUsuarioNumericos.CantidadPreguntasLiderazgo);
                }
                else if (Numeros.Numero_Categoria_Tarjeta == 4)
                {
                    DS.DatosUsuarioNumericos.CantidadPreguntasReclutamiento += 1;
                    DS.DatosUsuarioNumericos.CantidadTotalReclutamiento = funcioncontarpreguntasporcategoria(4);
                    DS.DatosUsuarioNumericos.PorcentajeReclutamiento =
                        DS.FuncionCalculoPorcentajeCategoria(DS.DatosUsuarioNumericos.CantidadTotalReclutamiento,
                            DS.DatosUsuarioNumericos.CantidadPreguntasReclutamiento);
                }
                else if (Numeros.Numero_Categoria_Tarjeta == 2)
                {
                    DS.DatosUsuarioNumericos.CantidadPreguntaTrabajoEquipo += 1;
                    DS.DatosUsuarioNumericos.CantidadTotalTrabajoEquipo = funcioncontarpreguntasporcategoria(2);
                    DS.DatosUsuarioNumericos.PorcentajeTrabajoenEquipo =
                        DS.FuncionCalculoPorcentajeCategoria(DS.DatosUsuarioNumericos.CantidadTotalTrabajoEquipo,
                            DS.DatosUsuarioNumericos.CantidadPreguntaTrabajoEquipo);
                }
            }
            Texto.lbl_titulo_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_titulo_tarjeta.text, "¡Correcto!","","¡Right!");
	        

          
            sonidos_camara_efectos.FuncionTocarSonido(4);
	        
        }
        else
        {
            if (DS != null)
            {
               DS.DatosUsuarioNumericos.CantidadPreguntasMal += 1;

                // A wrong bonus answer also spends the 3 diamonds, so the bonus does not start
                // again.
                if (DS.DatosUsuarioNumericos.CantidadPuntosDiamante >= 3 && !tipopregunta)
                {
                    DS.DatosUsuarioNumericos.CantidadPuntosDiamante = 0;

                }
            }
            
            

            sonidos_camara_efectos.FuncionAsignarVibracion();
            Texto.lbl_titulo_tarjeta.text = HSClass.cambiarIdioma(Texto.lbl_titulo_tarjeta.text, "¡Incorrecto!","","¡Incorrect!");
            sonidos_camara_efectos.FuncionTocarSonido(5);

            // PlayerPrefs.GetInt returns 0 for a missing key, so the first wrong answer with no
            // saved value stores -1.
            PlayerPrefs.SetInt("Vida", PlayerPrefs.GetInt("Vida") - 1);
            PanelInformacion.SetActive(true);
        }
        // Data is sent after both outcomes, so every answer's counters are saved.
        DatosScripts.instance.FuncionEnviarDadosUsuario();
        PanelIntermedio.SetActive(false);
    }

    /// <summary>
    /// Counts the questions of a category in the full multiple-choice and true/false lists; returns
    /// 0 when DS is missing.
    /// </summary>
    public float funcioncontarpreguntasporcategoria(int Categoria)
    {
        float CantidadPreguntas = 0;

        if (DS != null)
        {
            for (int i = 0; i < quizScript.quizListScript.Count; i++)
            {
                if (quizScript.quizListScript[i].categoria == Categoria)
                {
                    CantidadPreguntas++;
                }
            }

            for (int i = 0; i < quizScript.quizListBool.Count; i++)
            {
                if (quizScript.quizListBool[i].categoria == Categoria)
                {
                    CantidadPreguntas++;
                }
            }

        }
        
        return CantidadPreguntas;
    }
    
    #region BotonesPaneles
    /// <summary>
    /// Panel buttons call this with a string key; an unknown key does nothing.
    /// </summary>
    public void FuncionBotonesPaneles(string Funcion)
    {
        switch (Funcion)
        {
            case "intermedio":
                // Resets the category animation and unlocks the next spin when the intermediate
                // panel is closed.
                Categorias.SetInteger("ID", -1);
                    Permiso = true;
                    PanelIntermedio.SetActive(false);
                    if (DS != null)
                    {
	                    // Uses Numero_posMinima, which only the physical wheel sets: a normal card
	                    // opens the question and starts the timer, the explosive loss slot opens
	                    // nothing more, and a full diamond total opens the prize choice.
	                    if (DS.DatosUsuarioNumericos.CantidadPuntosDiamante < 3 && Numeros.Numero_posMinima != 3)
	                    {
		                    PanelPregunta.SetActive(true);
		                    Cronometro.BotonInicioTiempo();
	                    }
	                    
	                    else if (DS.DatosUsuarioNumericos.CantidadPuntosDiamante < 3 && Numeros.Numero_posMinima == 3)
	                    {
		                    PanelIntermedio.SetActive(false);
	                    }
	                    
	                    else if (DS.DatosUsuarioNumericos.CantidadPuntosDiamante == 3)
                        {
                            PanelEleccion.SetActive(true);
                        }
                    }



                break;

            case "pregunta":

                // Shows the information panel that explains the current card.
                PanelInformacion.SetActive(true);
			
                
                break;

            case "informacion":
                // The prize panel opens only after a correct answer to a non-normal question; any
                // other result closes the question panels.
                if (!tipopregunta)
                {
                    if (respuestaUsuario.Trim().Equals(rCorrecta))
                    {
                        PanelPremio.SetActive(true);
                    }
                    else
                    {
                        PanelIntermedio.SetActive(false);
                        PanelInformacion.SetActive(false);
                        PanelPregunta.SetActive(false);
	                     
                    }

                }
                else
                {
                    PanelIntermedio.SetActive(false);
                    PanelInformacion.SetActive(false);
                    PanelPregunta.SetActive(false);
                }
                // Checks the diamonds again so a total that reached 3 during this answer starts
                // the bonus round.
                FuncionVerificarDiamantes();
                break;
            case "premio":

                // Closes the prize flow, then checks the diamonds again for a new bonus round.
                PanelInformacion.SetActive(false);
                PanelPremio.SetActive(false);
                PanelPregunta.SetActive(false);
                FuncionVerificarDiamantes();
                break;
            default:
                break;
        }
    }

    #endregion
}
