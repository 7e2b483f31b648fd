/*
 * Runs the home screen: it shows the player's profile picture, rank, counters and percentages,
 * lets the player write quiz questions or bug reports for the server, and handles quitting and
 * signing out. Start restores the profile picture, finds the DatosScripts object and fills the
 * labels through funciondatosprincipales, which first works out the rank from the client, growth
 * and charisma counts. Update redraws the question type tabs every frame from tipopregunta, so the
 * type buttons only change that field. A question is checked field by field, then the category
 * picker opens, and picking a category calls FuncionEnviarPregunta again, which posts the form
 * through the EnviarPregunta coroutine. Quitting and signing out both depend on
 * LoginUnity.rolUsuario, and for the "miembro" role they hand over to Cronometro.SendTime.
 */
using HS;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Facebook.Unity;

public class HomeScripts : MonoBehaviour
{
    public Image Banner;
    public SpriteRenderer _spriterenderer;
    public Renderer renderer;


    /// <summary>
    /// Rank icons, read by rank order from index 0 (Novato) to 4 (Diamante), so the list needs at
    /// least five sprites.
    /// </summary>
    public List<Sprite> IconosRango = new List<Sprite>();
    /// <summary>
    /// Profile pictures, picked by the index saved under "FotoPrefil".
    /// </summary>
    public List<Sprite> PerfilesCliente = new List<Sprite>();
   
    public static bool iniciomiembro;
    public static Sprite ImagenAvatarMiembro;

    public GameObject PanelCargandoDatos;

    public GameObject panelInfoLogros;
    public GameObject DestelloLogros;

    public GameObject panelcerrarsecion;
    public GameObject paneljugarruleta;

    public GameObject panelcorazon;

    public Image ImagenLogro;
    public Text tituloLogro;
    public Text InfoLogro;

    /// <summary>
    /// Holds the labels and images that funciondatosprincipales fills.
    /// </summary>
    public TextosUIs UIS;

    string URLImagenPerfil;
    public GameObject panelcerrar;

    public Text txt_version;

    /// <summary>
    /// Set in Start. While it is null, funciondatosprincipales leaves every label as it is.
    /// </summary>
    DatosScripts DS;
    public void btn_jugar()
    {
        paneljugarruleta.SetActive(true);
    }

    /// <summary>
    /// A value above zero selects multiple choice and any other value selects true or false. It
    /// starts at 1, and Reiniciarcajasdetexto sets it back to 1.
    /// </summary>
    private int tipopregunta = 1;

    public GameObject Eleccion_categoria;

    public GameObject Multiple, FalsooVerdadero;

    public InputField txt_box_pregunta, txt_box_respuesta_correcta, txt_box_opcion_01, txt_box_opcion_02, txt_box_opcion_03, txt_box_opcion_04, txt_box_informacion, txt_box_error;

    public Text texto_preguntas_M, texto_preguntas_FoV, texto_false, texto_true;

    public Color color_tipo_ON, color_tipo_OFF, color_ON, color_OFF;

    /// <summary>
    /// The true or false answer and the chosen category of the question being written. Both start
    /// null, which the send checks treat as not yet chosen.
    /// </summary>
    private string new_respuesta_correcta, new_categoria_pregunta;

    public Image boton_false, boton_true, botonM, botonFoV;

    public Sprite _false, _true, ON, OFF;

    void Awake()
    {
       
    }
    void Start()
    {
        if(txt_version != null)
        {
            // The version label is a localized prefix followed by Application.version.
            txt_version.text = HSClass.cambiarIdioma(string.Empty, "versión ", "version ", "version ") + Application.version;
        }
        // PlayerPrefs.GetInt returns 0 when the key was never saved, so a first run shows
        // PerfilesCliente[0].
        botonesfotoPperfiñ(PlayerPrefs.GetInt("FotoPrefil"));
        // Lives are set back to 5 every time this screen starts.
        PlayerPrefs.SetInt("Vida", 5);
        // DS has to be found before funciondatosprincipales runs, because that method reads every
        // value from it.
        DS = FindObjectOfType<DatosScripts>();
        funciondatosprincipales();
    }

    public void Openmerlim()
    {
        Application.OpenURL("https://solrenia.example/");
    }

    /// <summary>
    /// Saves the picture index so Start can restore it, and shows that picture in the banner. An
    /// index outside PerfilesCliente throws.
    /// </summary>
    public void botonesfotoPperfiñ(int id_foto)
    {
        PlayerPrefs.SetInt("FotoPrefil", id_foto);
        Banner.sprite = PerfilesCliente[id_foto];
    }

    /// <summary>
    /// Waits the given number of seconds and then hides the loading panel.
    /// </summary>
    IEnumerator desactivarpanel(float tiempo)
    {
        yield return new WaitForSeconds(tiempo);
        PanelCargandoDatos.SetActive(false);
    }

    public void funciondatosprincipales()
    {
        // Counts the rank steps passed in this call. Each check needs the step before it, so ranks
        // are assigned in order and the climb stops at the first threshold that is not met.
        int Controlador1 = 0;

        if (DS != null)
        {
            

            // This check passes whenever all three counts are non-negative, so the rank becomes at
            // least Novato. If any count is negative, the stored rank stays and none of the later
            // steps can pass.
            if (DS.DatosUsuarioNumericos.CantidadClientes >= 0 && DS.DatosUsuarioNumericos.CantidadCrecimientoPersonal >= 0 && DS.DatosUsuarioNumericos.CantidadCarisma >= 0 && Controlador1 == 0)
            {
                DS.DatosUsuatioTextuales.RangoUsuario = DatosTextuales.TipoRango.Novato;
                Controlador1 = 1;
            }
            // Example: 25 clients, 250 growth and 200 charisma pass Bronce and Plata, then fail
            // Oro on clients (25 < 30), so the rank ends as Plata.
            if (DS.DatosUsuarioNumericos.CantidadClientes >= 10 && DS.DatosUsuarioNumericos.CantidadCrecimientoPersonal >= 60 && DS.DatosUsuarioNumericos.CantidadCarisma >= 30 && Controlador1 == 1)
            {
                DS.DatosUsuatioTextuales.RangoUsuario = DatosTextuales.TipoRango.Bronce;
                Controlador1 = 2;
            }
            if (DS.DatosUsuarioNumericos.CantidadClientes >= 20 && DS.DatosUsuarioNumericos.CantidadCrecimientoPersonal >= 200 && DS.DatosUsuarioNumericos.CantidadCarisma >= 180 && Controlador1 == 2)
            {
                DS.DatosUsuatioTextuales.RangoUsuario = DatosTextuales.TipoRango.Plata;
                Controlador1 = 3;
            }
            if (DS.DatosUsuarioNumericos.CantidadClientes >= 30 && DS.DatosUsuarioNumericos.CantidadCrecimientoPersonal >= 390 && DS.DatosUsuarioNumericos.CantidadCarisma >= 380 && Controlador1 == 3)
            {
                DS.DatosUsuatioTextuales.RangoUsuario = DatosTextuales.TipoRango.Oro;
                Controlador1 = 4;
            }
            if (DS.DatosUsuarioNumericos.CantidadClientes >= 40 && DS.DatosUsuarioNumericos.CantidadCrecimientoPersonal >= 580 && DS.DatosUsuarioNumericos.CantidadCarisma >= 580 && Controlador1 == 4)
            {
                DS.DatosUsuatioTextuales.RangoUsuario = DatosTextuales.TipoRango.Diamante;
                Controlador1 = 5;
            }


            // Shows the thresholds of the next rank: Plata shows 30, 390 and 380. Diamante has no
            // next rank, so these three labels keep their previous text.
            if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Novato)
            {
                UIS.rango_clientes.text = "10";
                UIS.rango_crecimiento.text = "60";
                UIS.rango_carisma.text = "30";
            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Bronce)
            {
                UIS.rango_clientes.text = "20";
                UIS.rango_crecimiento.text = "200";
                UIS.rango_carisma.text = "180";
            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Plata)
            {
                UIS.rango_clientes.text = "30";
                UIS.rango_crecimiento.text = "390";
                UIS.rango_carisma.text = "380";
            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Oro)
            {
                UIS.rango_clientes.text = "40";
                UIS.rango_crecimiento.text = "580";
                UIS.rango_carisma.text = "580";
            }
            //Actualización de los datos del usuario de tipo string y numéricos
            UIS.NombreUsuario.text          = DS.DatosUsuatioTextuales.NombreUsuario;

            if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Novato)
            {
                // Each rank writes a localized name into both the home label and the performance
                // label.
                UIS.RangoUsuario.text       = HSClass.cambiarIdioma(UIS.RangoUsuario.text,"Novato",string.Empty,"Noob");
                UIS.RangoUsuarioDesempeño.text = HSClass.cambiarIdioma(UIS.RangoUsuario.text, "Novato", string.Empty, "Noob");
            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Bronce)
            {
                UIS.RangoUsuario.text       = HSClass.cambiarIdioma(UIS.RangoUsuario.text, "Bronce",string.Empty,"Bronze");
                UIS.RangoUsuarioDesempeño.text = HSClass.cambiarIdioma(UIS.RangoUsuario.text, "Bronce", string.Empty, "Bronze");
            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Plata)
            {
                UIS.RangoUsuario.text       = HSClass.cambiarIdioma(UIS.RangoUsuario.text, "Plata", string.Empty, "Silver");
                UIS.RangoUsuarioDesempeño.text = HSClass.cambiarIdioma(UIS.RangoUsuario.text, "Plata", string.Empty, "Silver");
            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Oro)
            {
                UIS.RangoUsuario.text       = HSClass.cambiarIdioma(UIS.RangoUsuario.text,"Oro", string.Empty, "Golden");
                UIS.RangoUsuarioDesempeño.text = HSClass.cambiarIdioma(UIS.RangoUsuario.text, "Oro", string.Empty, "Golden");
            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Diamante)
            {
                UIS.RangoUsuario.text       = HSClass.cambiarIdioma(UIS.RangoUsuario.text,"Diamante",string.Empty,"Diamond");
                UIS.RangoUsuarioDesempeño.text = HSClass.cambiarIdioma(UIS.RangoUsuario.text, "Diamante", string.Empty, "Diamond");
            }

            // The raw counts are shown with their default ToString form.
            UIS.CantClientes.text           = DS.DatosUsuarioNumericos.CantidadClientes.ToString();
            UIS.CantCrecimiento.text        = DS.DatosUsuarioNumericos.CantidadCrecimientoPersonal.ToString();
            UIS.CantCarisma.text            = DS.DatosUsuarioNumericos.CantidadCarisma.ToString();

            UIS.NombreUsuarioDesempeño.text = DS.DatosUsuatioTextuales.NombreUsuario;

            //Actualización de los datos del usuario en la escena del panel de desempeño
            
            UIS.CantPreguntasBien.text      = DS.DatosUsuarioNumericos.CantidadPreguntasBien.ToString();
            UIS.CantPreguntasMal.text       = DS.DatosUsuarioNumericos.CantidadPreguntasMal.ToString();

            // The "0" format rounds to a whole number before the percent sign is added, so 72.6
            // shows as "73%".
            UIS.PorcentajeCrecimiento.text = DS.DatosUsuarioNumericos.PorcentajeCrecimientoPersonal.ToString("0")+"%";
            UIS.PorcentajeAdquisicion.text = DS.DatosUsuarioNumericos.PorcentajeAdquisiciondeClientes.ToString("0") + "%";
            UIS.PorcentajeReclutamiento.text = DS.DatosUsuarioNumericos.PorcentajeReclutamiento.ToString("0") + "%";
            UIS.PorcentajeTrabajoEquipo.text = DS.DatosUsuarioNumericos.PorcentajeTrabajoenEquipo.ToString("0") + "%";
            UIS.PorcentajeLiderazgo.text = DS.DatosUsuarioNumericos.PorcentajeLiderazgo.ToString("0") + "%";
            UIS.CantidadMonedad.text        = DS.DatosUsuarioNumericos.CantidadMonedas.ToString();
            UIS.CantidadMerlines.text       = DS.DatosUsuarioNumericos.CantidadMerlines.ToString();

            // Each rank enables both rank images and gives them the icon at its index, Novato 0
            // through Diamante 4.
            if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Novato)
            {
                UIS.ImagenRango.enabled = true;
                UIS.ImagenRangoDesempeño.enabled = true;

                UIS.ImagenRango.sprite          = IconosRango[0];
                UIS.ImagenRangoDesempeño.sprite = IconosRango[0];




            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Bronce)
            {
                UIS.ImagenRango.enabled = true;
                UIS.ImagenRangoDesempeño.enabled = true;

                UIS.ImagenRango.sprite = IconosRango[1];
                UIS.ImagenRangoDesempeño.sprite = IconosRango[1];

            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Plata)
            {
                UIS.ImagenRango.enabled = true;
                UIS.ImagenRangoDesempeño.enabled = true;

                UIS.ImagenRango.sprite = IconosRango[2];
                UIS.ImagenRangoDesempeño.sprite = IconosRango[2];

            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Oro)
            {
                UIS.ImagenRango.enabled = true;
                UIS.ImagenRangoDesempeño.enabled = true;

                UIS.ImagenRango.sprite = IconosRango[3];
                UIS.ImagenRangoDesempeño.sprite = IconosRango[3];

            }
            else if (DS.DatosUsuatioTextuales.RangoUsuario == DatosTextuales.TipoRango.Diamante)
            {
                UIS.ImagenRango.enabled = true;
                UIS.ImagenRangoDesempeño.enabled = true;

                UIS.ImagenRango.sprite = IconosRango[4];
                UIS.ImagenRangoDesempeño.sprite = IconosRango[4];
            }
        }
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so the close-session panel stays active
        // while Escape is down.
        if (Input.GetKey(KeyCode.Escape))
        {
            panelcerrarsecion.SetActive(true);
        }

        // Reapplied every frame, so the tab sprites, the visible panel and the label colours
        // always match tipopregunta.
        if (tipopregunta > 0)
        {
            botonM.sprite = ON;
            botonFoV.sprite = OFF;

            Multiple.SetActive(true);
            FalsooVerdadero.SetActive(false);

            texto_preguntas_M.color = color_tipo_ON;
            texto_preguntas_FoV.color = color_tipo_OFF;
        }
        else
        {
            botonM.sprite = OFF;
            botonFoV.sprite = ON;

            Multiple.SetActive(false);
            FalsooVerdadero.SetActive(true);

            texto_preguntas_M.color = color_tipo_OFF;
            texto_preguntas_FoV.color = color_tipo_ON;
        }
    }

    /// <summary>
    /// ID is stored as it is and the question waiting for its category is sent with it.
    /// </summary>
    public void SeleccionCategoriaPregunta(string ID)
    {
        new_categoria_pregunta = ID;
        // The picker is hidden before the send. With the category now set, FuncionEnviarPregunta
        // goes past the picker branch and either sends the question or shows a missing-field
        // toast.
        Eleccion_categoria.SetActive(false);
        FuncionEnviarPregunta();
        // Cleared again, so the next question asks for its own category.
        new_categoria_pregunta = string.Empty;
    }


    /// <summary>
    /// Only sets the type. Update swaps the panels and styles on the next frame.
    /// </summary>
    public void FuncionTipoPreguntaM()
    {
        tipopregunta = 1;
    }

    public void FuncionTipoPreguntaFoV()
    {
        tipopregunta = -1;
    }

    /// <summary>
    /// Marks true as the answer. The stored text "Verdadero" is what gets sent, and it stays until
    /// the other button is pressed.
    /// </summary>
    public void FuncionVerdadero()
    {
        boton_true.sprite = _true;
        boton_false.sprite = _false;

        new_respuesta_correcta = "Verdadero";

        texto_true.color = color_ON;
        texto_false.color = color_OFF;
    }

    /// <summary>
    /// Same as FuncionVerdadero with the sprites and colours swapped, and "Falso" as the stored
    /// answer.
    /// </summary>
    public void FuncionFalso()
    {
        boton_true.sprite = _false;
        boton_false.sprite = _true;

        new_respuesta_correcta = "Falso";

        texto_true.color = color_OFF;
        texto_false.color = color_ON;
    }

    /// <summary>
    /// Empties the question boxes and goes back to multiple choice. The error box, the true or
    /// false answer and the category are left as they are.
    /// </summary>
    public void Reiniciarcajasdetexto()
    {
        txt_box_pregunta.text = string.Empty;
        txt_box_respuesta_correcta.text = string.Empty;
        txt_box_opcion_01.text = string.Empty;
        txt_box_opcion_02.text = string.Empty;
        txt_box_opcion_03.text = string.Empty;
        txt_box_opcion_04.text = string.Empty;
        txt_box_informacion.text = string.Empty;
        tipopregunta = 1;
    }
    
    public void funcionenviarerror()
    {
        // An empty report only shows a toast and nothing is sent.
        if (string.IsNullOrEmpty(txt_box_error.text))
        {
            IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha escrito el error", string.Empty, "He has not written the error"));
        }
        else
        {
            // The box is cleared as soon as the request starts, before the server replies; a
            // report that is not sent goes back into it.
            StartCoroutine(EnviarPregunta(LoginUnity.idUsuario.ToString(), LoginUnity.token, LoginUnity.rolUsuario, string.Empty, string.Empty, "bug", string.Empty, string.Empty, txt_box_error.text));
            // The report travels with the question fields left empty and its text in the
            // justification parameter.
            txt_box_error.text = string.Empty;
        }
    }

    public void FuncionEnviarPregunta()
    {
        // Fields are checked in a fixed order, and only the first empty one is reported, with one
        // toast per press.
        if (tipopregunta > 0)
        {
            if (string.IsNullOrEmpty(txt_box_pregunta.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty,"No ha escrito una pregunta",string.Empty,"He has not written a question"));
            }
            else if (string.IsNullOrEmpty(txt_box_respuesta_correcta.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty,"No ha escrito la respuesta correcta", string.Empty,"He has not written the correct answer"));
            }
            else if (string.IsNullOrEmpty(txt_box_opcion_01.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha escrito la opción 1", string.Empty, "He has not written option 1"));
            }
            else if (string.IsNullOrEmpty(txt_box_opcion_02.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha escrito la opción 2", string.Empty, "He has not written option 2"));
            }
            else if (string.IsNullOrEmpty(txt_box_opcion_03.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha escrito la opción 3", string.Empty, "He has not written option 3"));
            }
            else if (string.IsNullOrEmpty(txt_box_opcion_04.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha escrito la opción 4", string.Empty, "He has not written option 4"));
            }
            else if (string.IsNullOrEmpty(txt_box_informacion.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha escrito la información", string.Empty, "He has not written information"));
            }
            else if (string.IsNullOrEmpty(new_categoria_pregunta))
            {
                // The category picker opens first, and choosing a category sends the question.
                Eleccion_categoria.SetActive(true);
            }
            else
            {
                // The four options are joined with "*-*", so options A, B, C and D are sent as
                // "A*-*B*-*C*-*D". The correct answer is the typed text, not an option number.
                StartCoroutine(EnviarPregunta(LoginUnity.idUsuario.ToString(), LoginUnity.token,LoginUnity.rolUsuario,txt_box_pregunta.text, txt_box_opcion_01.text + "*-*" + txt_box_opcion_02.text + "*-*" + txt_box_opcion_03.text + "*-*" + txt_box_opcion_04.text , "Multiple", new_categoria_pregunta, txt_box_respuesta_correcta.text, txt_box_informacion.text));
            }
        }
        else
        {
            // True or false questions only need the question, the information text and the answer,
            // which comes from the last true or false button pressed.
            if (string.IsNullOrEmpty(txt_box_pregunta.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha escrito una pregunta", string.Empty, "He has not written a question"));
            }
            else if (string.IsNullOrEmpty(txt_box_informacion.text))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha escrito la información", string.Empty, "He has not written information"));
            }
            else if (string.IsNullOrEmpty(new_respuesta_correcta))
            {
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "No ha elegido verdadero o falso", string.Empty, "He has not chosen true or false"));
            }
            else if (string.IsNullOrEmpty(new_categoria_pregunta))
            {
                Eleccion_categoria.SetActive(true);
            }
            else
            {
                // A true or false question is sent with an empty options field and its type set to
                // "Falso o Verdadero".
                StartCoroutine(EnviarPregunta(LoginUnity.idUsuario.ToString(), LoginUnity.token, LoginUnity.rolUsuario, txt_box_pregunta.text, string.Empty, "Falso o Verdadero", new_categoria_pregunta, new_respuesta_correcta, txt_box_informacion.text));
            }
        }
    }

    /// <summary>
    /// Sends a question or a bug report with the user id, token and role, and reports the result
    /// with a toast.
    /// </summary>
    IEnumerator EnviarPregunta(string ID_usuario, string Token, string Rol_Usuario, string Pregunta, string Opcion, string Tipo, string categoria, string respuesta, string justificacion)
    {
        // Each parameter goes into the form field named here, and the justification goes in "why".
        WWWForm form = new WWWForm();
        form.AddField("iduser", ID_usuario);
        form.AddField("token", Token);
        form.AddField("role",  Rol_Usuario);
        form.AddField("question", Pregunta);
        form.AddField("options", Opcion);
        form.AddField("type", Tipo);
        form.AddField("category", categoria);
        form.AddField("answer", respuesta);
        form.AddField("why", justificacion);

        // Giving WWW a form makes the request a POST.
        WWW www = new WWW("https://solrenia.example/juegos/factory.php", form);
        // The coroutine pauses here until the request finishes or fails.
        yield return www;

        // Trimmed so that whitespace around the reply does not break the exact comparison below.
        string resultQuery = www.text.Trim();

        // Only the exact reply below is a success. Network errors and any other reply show the
        // error, and an error report goes back into its box.
        if (string.IsNullOrEmpty(www.error) && resultQuery.Equals("El correo se envió"))
        {
            IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "Pregunta correctamente enviada", string.Empty, "Question correctly sent"));
            print("Envio");
        }
        else
        {
            IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty, "Error al enviar la pregunta",string.Empty,"Error submitting the question"));
            // Only bug reports are restored, because funcionenviarerror cleared their box when the
            // send started. Question boxes were never cleared.
            if (Tipo.Equals("bug"))
            {
                txt_box_error.text = justificacion;
            }
        }
    }

    /// <summary>
    /// Shows the closing panel, then quits right away unless a member's time has to be sent first.
    /// </summary>
    public void salir()
    {
        panelcerrar.SetActive(true);

        // With no role there is no session, so the app quits at once.
        if (string.IsNullOrEmpty(LoginUnity.rolUsuario))
        {
            Application.Quit();
        }
        else
        {
            // When a time send is already running, the panel is hidden again, a toast is shown and
            // the game stays open.
            if (!Cronometro.exit_action)
            {
                if (LoginUnity.rolUsuario.Equals("miembro"))
                {
                    // For a member the Cronometro handles SendTime(true). Without one the app
                    // quits directly.
                    Cronometro c = FindObjectOfType<Cronometro>();
                    if (c != null)
                    {
                        c.SendTime(true);
                    }
                    else
                    {
                        Application.Quit();
                    }
                }
                else
                {
                    // Roles other than "miembro" quit without sending any time.
                    Application.Quit();
                }
            }
            else
            {
                panelcerrar.SetActive(false);
                IOSNative.instance.ActivarToasIOS(HSClass.cambiarIdioma(string.Empty,"Enviando tiempo, no es posible cerrar el juego en estos momentos.", "Enviando tempo, não é possível fechar o jogo neste momento.","Sending time, it is not possible to close the game right now."));
            }
        }
    }

    /// <summary>
    /// This clears the saved login and guest credentials and the role, logs out of Facebook, and
    /// destroys the InactivityManager and, unless a member's time is still to be sent, the
    /// Cronometro.
    /// </summary>
    public void SignOut()
    {
        // The closing panel is shown at once, before the credentials are cleared and before the
        // scene change.
        panelcerrar.SetActive(true);
        //Eliminar datos adicionales
        PlayerPrefs.SetString("usuario", string.Empty);
        // The keys are overwritten with empty strings and not deleted, so code that reads them
        // gets an empty value.
        PlayerPrefs.SetString("contraseña", string.Empty);
        PlayerPrefs.SetString("invitado", string.Empty);
        PlayerPrefs.SetString("contraseñaInv", string.Empty);
        PlayerPrefs.SetString("rol", string.Empty);

        FB.LogOut();

        // Looked up at run time and destroyed only when one exists.
        InactivityManager im = FindObjectOfType<InactivityManager>();
        if (im != null)
        {
            Destroy(im.gameObject);
        }

        Cronometro c = FindObjectOfType<Cronometro>();
        // A member's Cronometro stays to send the time; the send then loads scene 0.
        if (c != null && !"miembro".Equals(LoginUnity.rolUsuario))
        {
            Destroy(c.gameObject);
        }


        // The branches below match those in salir, but here the outcome is loading scene 0 instead
        // of quitting.
        if (string.IsNullOrEmpty(LoginUnity.rolUsuario))
        {
            SceneManager.LoadScene(0);
        }
        else
        {
            if (LoginUnity.rolUsuario.Equals("miembro"))
            {
                if (c != null)
                {
                    // The member's Cronometro gets SendTime(false), while salir passes true.
                    c.SendTime(false);
                }
                else
                {
                    SceneManager.LoadScene(0);
                }
            }
            else
            {
                SceneManager.LoadScene(0);
            }
        }

        LoginUnity.rolUsuario = string.Empty;
        // The role and id are cleared once the time send has them and before the scene changes,
        // so later code sees no logged-in user.
        LoginUnity.idUsuario = 0;
    }
}
