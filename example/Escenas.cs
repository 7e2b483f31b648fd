/*
 * Builds the scenes in code: Registrar hands Motor the three builder methods under scene numbers
 * 0, 1 and 2. Each builder makes named GameObjects through Objeto and Agregar, adds the game's
 * scripts and fills their public fields with the objects it has just made. The names also serve as
 * the handles by which Comandos finds objects, and the parent chosen for each object decides which
 * panel's SetActive hides it. Sprites are made only with a name, which Ver prints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity's scene files would do: builds the three scenes in code and wires
/// every field that their scripts read. Missing art is a blank sprite.
/// </summary>
public static class Escenas
{
    public static void Registrar()
    {
        // These are the numbers the scripts load: LoginUnity loads 1 after a good login,
        // Cronometro loads 0 after sending the time, and the Comandos command "escena N" uses them
        // too.
        Motor.RegistrarEscena(0, EscenaInicioSesion);
        Motor.RegistrarEscena(1, EscenaHome);
        Motor.RegistrarEscena(2, EscenaJuego);
    }

    /// <summary>
    /// Sets the parent first and the active flag after, so activo false makes the object itself
    /// inactive; a null padre leaves it at the root.
    /// </summary>
    static GameObject Objeto(string nombre, Transform padre = null, bool activo = true)
    {
        GameObject go = new GameObject(nombre);
        go.transform.SetParent(padre);
        go.SetActive(activo);
        return go;
    }

    /// <summary>
    /// Returns the added component rather than the object, so callers can wire it straight into a
    /// field; its GameObject carries the given name.
    /// </summary>
    static T Agregar<T>(string nombre, Transform padre = null, bool activo = true) where T : Component, new()
    {
        return Objeto(nombre, padre, activo).AddComponent<T>();
    }

    static Text Texto(string nombre, Transform padre) { return Agregar<Text>(nombre, padre); }

    static Image Imagen(string nombre, Transform padre) { return Agregar<Image>(nombre, padre); }

    /// <summary>
    /// Unlike Objeto, a panel starts hidden unless activo is passed, as it is for Panel-Correo and
    /// Panel-Multiple.
    /// </summary>
    static GameObject Panel(string nombre, Transform padre, bool activo = false) { return Objeto(nombre, padre, activo); }

    static List<Sprite> Sprites(string nombre, int cantidad)
    {
        List<Sprite> lista = new List<Sprite>();
        // Names count from 0: Sprites("Perfil", 4) gives Perfil-0 to Perfil-3.
        for (int i = 0; i < cantidad; i++) lista.Add(new Sprite(nombre + "-" + i));
        return lista;
    }

    static List<Sonidos> SonidosJuego(Transform padre)
    {
        // 0 wheel tick, 1 purchase, 2 refused, 3 bomb, 4 right answer, 5 wrong answer.
        List<Sonidos> lista = new List<Sonidos>();
        // The list index follows this array's order, so reordering it changes which sound each
        // index plays.
        foreach (string nombre in new[] { "Tic-Ruleta", "Compra", "Rechazo", "Bomba", "Correcto", "Incorrecto" })
        {
            lista.Add(new Sonidos { Nombre = nombre, Audio = Agregar<AudioSource>("Sonido-" + nombre, padre) });
        }
        return lista;
    }

    static void EscenaInicioSesion()
    {
        Transform canvas = Objeto("Canvas-Login").transform;
        // IOSNative and DatosScripts keep their first instance across loads and destroy later
        // copies, so rebuilding this scene after Cronometro returns to scene 0 leaves the original
        // ones in place, with their data.
        Objeto("IOSNative").AddComponent<IOSNative>();
        Objeto("DatosScripts").AddComponent<DatosScripts>();
        Objeto("LoginUnity").AddComponent<LoginUnity>();
        Objeto("ManagerIdiomaScript").AddComponent<ManagerIdiomaScript>();
        Objeto("UIHandler").AddComponent<UIHandler>();
        Objeto("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();

        // CloudMethods gets its two buttons, the email tooltip and three panels; the tooltip
        // starts inactive and has its text as a child.
        CloudMethods cloud = Objeto("CloudMethods").AddComponent<CloudMethods>();
        cloud.btnOkMail = Agregar<Button>("Boton-Ok-Correo", canvas);
        cloud.btnOkSponsor = Agregar<Button>("Boton-Ok-Sponsor", canvas);
        cloud.toolTipEmailInvalido = Objeto("ToolTip-Email", canvas, false);
        Texto("Texto-ToolTip-Email", cloud.toolTipEmailInvalido.transform);
        cloud.panelCargando = Panel("Panel-Cargando", canvas);
        cloud.panelSponsor = Panel("Panel-Sponsor", canvas);
        cloud.panelCorreo = Panel("Panel-Correo", canvas, true);

        // No CloudMethods field is set to these fields; Comandos reaches them by name, as in
        // "escribir Campo-Correo" followed by a value, and all except Campo-Sponsor sit under
        // Panel-Correo.
        foreach (string campo in new[] { "Usuario", "Contraseña", "Nombre", "Apellido", "Telefono", "Correo", "Repetir-Correo" })
        {
            Agregar<InputField>("Campo-" + campo, cloud.panelCorreo.transform);
        }
        Agregar<InputField>("Campo-Sponsor", cloud.panelSponsor.transform);
        // Through Escribir, Dropdown-Pais takes an option number and Toggle-Terminos takes true or
        // false.
        Agregar<Dropdown>("Dropdown-Pais", cloud.panelCorreo.transform);
        Agregar<Toggle>("Toggle-Terminos", cloud.panelCorreo.transform);
    }

    static void EscenaHome()
    {
        Transform canvas = Objeto("Canvas-Home").transform;
        Objeto("Cronometro").AddComponent<Cronometro>();
        Objeto("InactivityManager").AddComponent<InactivityManager>();
        Objeto("SonidosyCamaraScripst").AddComponent<SonidosyCamaraScripst>().AudiosGame = SonidosJuego(canvas);

        Animacion_Efectos_Scripts animaciones = Objeto("Animacion_Efectos_Scripts").AddComponent<Animacion_Efectos_Scripts>();
        animaciones.Sonidoextrellas = Agregar<AudioSource>("Sonido-Estrellas", canvas);
        animaciones.AnimacionesBotonesHome.Animacion = Agregar<Animator>("Botones-Home", canvas);
        animaciones.AnimacionesBotonRuleta.Animacion = Agregar<Animator>("Boton-Ruleta", canvas);
        // The code below relies on this index order: 0 Player, 1 Opciones, 2 Desempeño, 3 Tienda,
        // 4 Logros, 5 Preguntas; Campo-Error uses index 1.
        foreach (string panel in new[] { "Panel-Player", "Panel-Opciones", "Panel-Desempeño", "Panel-Tienda", "Panel-Logros", "Panel-Preguntas" })
        {
            animaciones.PanelesHome.Add(Panel(panel, canvas));
        }
        Transform player = animaciones.PanelesHome[0].transform;
        Transform desempeño = animaciones.PanelesHome[2].transform;
        Transform tienda = animaciones.PanelesHome[3].transform;
        Transform logros = animaciones.PanelesHome[4].transform;
        Transform preguntas = animaciones.PanelesHome[5].transform;

        HomeScripts home = Objeto("HomeScripts").AddComponent<HomeScripts>();
        home.Banner = Imagen("Banner-Perfil", player);
        // Five rank icons and four profile images, named from Icono-Rango-0 and Perfil-0.
        home.IconosRango = Sprites("Icono-Rango", 5);
        home.PerfilesCliente = Sprites("Perfil", 4);
        home.PanelCargandoDatos = Panel("Panel-Cargando-Datos", canvas);
        // The achievement info panel and its flash sit under Panel-Logros, so they are hidden
        // whenever that panel is, whatever their own flag says.
        home.panelInfoLogros = Panel("Panel-Info-Logros", logros);
        home.DestelloLogros = Panel("Destello-Logros", logros);
        home.ImagenLogro = Imagen("Imagen-Logro", home.panelInfoLogros.transform);
        home.tituloLogro = Texto("Titulo-Logro", home.panelInfoLogros.transform);
        home.InfoLogro = Texto("Info-Logro", home.panelInfoLogros.transform);
        home.panelcerrarsecion = Panel("Panel-Cerrar-Sesion", canvas);
        home.paneljugarruleta = Panel("Panel-Jugar-Ruleta", canvas);
        home.panelcorazon = Panel("Panel-Corazon", canvas);
        home.panelcerrar = Panel("Panel-Cerrar", canvas);
        home.txt_version = Texto("Texto-Version", canvas);

        // Fills the object that UIS already refers to rather than creating one; the player texts
        // go under Panel-Player and the performance ones under Panel-Desempeño.
        TextosUIs uis = home.UIS;
        uis.NombreUsuario = Texto("Texto-Nombre", player);
        uis.RangoUsuario = Texto("Texto-Rango", player);
        uis.CantClientes = Texto("Texto-Clientes", player);
        uis.CantCrecimiento = Texto("Texto-Crecimiento", player);
        uis.CantCarisma = Texto("Texto-Carisma", player);
        uis.FotoPerfil = Imagen("Imagen-Foto", player);
        uis.ImagenRango = Imagen("Imagen-Rango", player);
        uis.CantidadMonedad = Texto("Texto-Monedas", player);
        uis.CantidadMerlines = Texto("Texto-Merlines", player);
        uis.rango_clientes = Texto("Texto-Meta-Clientes", player);
        uis.rango_crecimiento = Texto("Texto-Meta-Crecimiento", player);
        uis.rango_carisma = Texto("Texto-Meta-Carisma", player);
        uis.NombreUsuarioDesempeño = Texto("Texto-Nombre-Desempeño", desempeño);
        uis.RangoUsuarioDesempeño = Texto("Texto-Rango-Desempeño", desempeño);
        uis.ImagenRangoDesempeño = Imagen("Imagen-Rango-Desempeño", desempeño);
        uis.CantPreguntasBien = Texto("Texto-Preguntas-Bien", desempeño);
        uis.CantPreguntasMal = Texto("Texto-Preguntas-Mal", desempeño);
        uis.PorcentajeCrecimiento = Texto("Texto-Porcentaje-Crecimiento", desempeño);
        uis.PorcentajeAdquisicion = Texto("Texto-Porcentaje-Adquisicion", desempeño);
        uis.PorcentajeReclutamiento = Texto("Texto-Porcentaje-Reclutamiento", desempeño);
        uis.PorcentajeTrabajoEquipo = Texto("Texto-Porcentaje-Trabajo-Equipo", desempeño);
        uis.PorcentajeLiderazgo = Texto("Texto-Porcentaje-Liderazgo", desempeño);

        home.Eleccion_categoria = Panel("Panel-Eleccion-Categoria", preguntas);
        // Panel-Multiple starts visible and Panel-FalsoVerdadero hidden; the answer and option
        // fields go under the first, and the true and false texts and images under the second.
        home.Multiple = Panel("Panel-Multiple", preguntas, true);
        home.FalsooVerdadero = Panel("Panel-FalsoVerdadero", preguntas);
        home.txt_box_pregunta = Agregar<InputField>("Campo-Pregunta", preguntas);
        home.txt_box_informacion = Agregar<InputField>("Campo-Informacion", preguntas);
        home.txt_box_respuesta_correcta = Agregar<InputField>("Campo-Respuesta-Correcta", home.Multiple.transform);
        home.txt_box_opcion_01 = Agregar<InputField>("Campo-Opcion-1", home.Multiple.transform);
        home.txt_box_opcion_02 = Agregar<InputField>("Campo-Opcion-2", home.Multiple.transform);
        home.txt_box_opcion_03 = Agregar<InputField>("Campo-Opcion-3", home.Multiple.transform);
        home.txt_box_opcion_04 = Agregar<InputField>("Campo-Opcion-4", home.Multiple.transform);
        // Campo-Error lives on the options panel, PanelesHome[1], not with the question fields.
        home.txt_box_error = Agregar<InputField>("Campo-Error", animaciones.PanelesHome[1].transform);
        home.texto_preguntas_M = Texto("Texto-Tipo-Multiple", preguntas);
        home.texto_preguntas_FoV = Texto("Texto-Tipo-FalsoVerdadero", preguntas);
        home.texto_true = Texto("Texto-Verdadero", home.FalsooVerdadero.transform);
        home.texto_false = Texto("Texto-Falso", home.FalsooVerdadero.transform);
        home.botonM = Imagen("Boton-Tipo-Multiple", preguntas);
        home.botonFoV = Imagen("Boton-Tipo-FalsoVerdadero", preguntas);
        home.boton_true = Imagen("Boton-Verdadero", home.FalsooVerdadero.transform);
        home.boton_false = Imagen("Boton-Falso", home.FalsooVerdadero.transform);
        // Chained assignments make both ON colours white and both OFF colours gray.
        home.color_tipo_ON = home.color_ON = Color.white;
        home.color_tipo_OFF = home.color_OFF = Color.gray;
        // These four sprites differ only by name, which is what Ver shows for an Image.
        home._true = new Sprite("Verdadero-Elegido");
        home._false = new Sprite("Falso-Sin-Elegir");
        home.ON = new Sprite("Tipo-Elegido");
        home.OFF = new Sprite("Tipo-Sin-Elegir");

        TiendaScripts tiendaScripts = Objeto("TiendaScripts").AddComponent<TiendaScripts>();
        tiendaScripts.txt_box_canjear = Agregar<InputField>("Campo-Canjear", tienda);
        tiendaScripts.Precios = new List<int> { 30, 40, 50 };
        // One price text for each entry of Precios, created in the same order, from Texto-Precio-0
        // to Texto-Precio-2.
        for (int i = 0; i < 3; i++) tiendaScripts.TextoPrecio.Add(Texto("Texto-Precio-" + i, tienda));

        TablaLogrosScripts tabla = Objeto("TablaLogrosScripts").AddComponent<TablaLogrosScripts>();
        tabla.botonreclamar = Objeto("Boton-Reclamar", logros);
        // Fifteen achievements, each a LogroScript with its own Candado child; Ver reports whether
        // each is alcanzado or bloqueado.
        for (int i = 0; i < 15; i++)
        {
            LogroScript logro = Agregar<LogroScript>("Logro-" + i, logros);
            logro.Candado = Objeto("Candado-" + i, logro.transform);
            tabla.Logros.Add(logro);
        }
    }

    static void EscenaJuego()
    {
        Transform canvas = Objeto("Canvas-Juego").transform;
        SonidosyCamaraScripst sonidos = Objeto("SonidosyCamaraScripst").AddComponent<SonidosyCamaraScripst>();
        // The game scene gets its own SonidosyCamaraScripst, with a fresh six-sound list under
        // this canvas.
        sonidos.AudiosGame = SonidosJuego(canvas);

        QuizScript quiz = Objeto("QuizScript").AddComponent<QuizScript>();

        // Effects 0 to 7 are prefabs: kept under an inactive parent and cloned where they play.
        Animacion_Efectos_Scripts animaciones = Objeto("Animacion_Efectos_Scripts").AddComponent<Animacion_Efectos_Scripts>();
        animaciones.Sonidoextrellas = Agregar<AudioSource>("Sonido-Estrellas", canvas);
        // The Prefabs parent is inactive, so the eight effect objects are inactive in the
        // hierarchy even though their own flag is on.
        Transform prefabs = Objeto("Prefabs", null, false).transform;
        for (int i = 0; i < 8; i++) animaciones.EfectosEspecioalesRuleta.Add(new Efectos { Efecto = Objeto("Efecto-" + i, prefabs) });
        // Six positions on the canvas, kept apart from the eight effects.
        for (int i = 0; i < 6; i++) animaciones.PosEfectosRuleta.Add(Objeto("Pos-Efecto-" + i, canvas).transform);

        GameManager gm = Objeto("GameManager").AddComponent<GameManager>();
        gm.quizScript = quiz;

        // The wheel: seven markers around its centre, the evaluation point beside the rim at the
        // top, and the ticker's pointer touching the markers as they pass.
        gm.Ruleta = Objeto("Ruleta", canvas).transform;
        for (int i = 0; i < 7; i++)
        {
            Transform marcador = Objeto("Marcador-" + i, gm.Ruleta).transform;
            // Marker i sits i·360/7 degrees clockwise from the top: i = 0 gives 90°, so (0, 90); i
            // = 1 gives about 38.6°, so about (70.4, 56.1).
            double angulo = (90 - i * 360.0 / 7) * Math.PI / 180;
            // Positions are local to Ruleta, so the markers lie on a circle of radius 90 around it
            // and move with it.
            marcador.localPosition = new Vector3((float)(90 * Math.Cos(angulo)), (float)(90 * Math.Sin(angulo)), 0);
            marcador.gameObject.AddComponent<CircleCollider2D>().radius = 8;
            gm.Pos_Ruleta.Add(marcador);
        }
        gm.Pos_Evaluacion = Objeto("Pos_Evaluacion", canvas).transform;
        // The evaluation point is a child of the canvas, not of Ruleta, and sits 20 units beyond
        // the resting place of marker 0 at (0, 90).
        gm.Pos_Evaluacion.localPosition = new Vector3(0, 110, 0);
        RuletaScripts puntero = Agregar<RuletaScripts>("Puntero-Ruleta", canvas);
        // The pointer is also a child of the canvas, so it stays still while Ruleta turns. At (0,
        // 100) it is 10 units from marker 0, within the 18 that its trigger radius of 10 plus a
        // marker's radius of 8 allows, while neighbouring markers are about 78 apart.
        puntero.transform.localPosition = new Vector3(0, 100, 0);
        CircleCollider2D disparador = puntero.gameObject.AddComponent<CircleCollider2D>();
        // Only the pointer's collider is a trigger; the markers keep plain colliders.
        disparador.isTrigger = true;
        disparador.radius = 10;
        puntero.imagenboton = Objeto("Imagen-Puntero", puntero.transform).transform;

        gm.NewRuleta = Imagen("Imagen-Ruleta-Sprites", canvas);
        gm.sonidoruleta = Agregar<AudioSource>("Sonido-Ruleta", canvas);
        // Seven wheel sprites, as many as there are markers.
        gm.PosNewRuleta = Sprites("Ruleta", 7);
        gm.ColoresTarjetas = new List<Color>();
        // Eight colours running from blue to red: i = 0 gives (0, 0.5, 1), i = 4 gives (0.5, 0.5,
        // 0.5) and i = 7 gives (0.875, 0.5, 0.125).
        for (int i = 0; i < 8; i++) gm.ColoresTarjetas.Add(new Color(i / 8f, 0.5f, 1 - i / 8f));
        gm.Diamantes = Sprites("Diamantes", 4);
        gm.Premios = Sprites("Premio", 3);

        // All game panels start hidden, and the texts and buttons below are their children, so
        // they show only with their panel.
        gm.PanelIntermedio = Panel("Panel-Intermedio", canvas);
        gm.PanelPregunta = Panel("Panel-Pregunta", canvas);
        gm.PanelEleccion = Panel("Panel-Eleccion", canvas);
        gm.PanelInformacion = Panel("Panel-Informacion", canvas);
        gm.PanelPremio = Panel("Panel-Premio", canvas);
        gm.PanelBloqueo = Panel("Panel-Bloqueo", canvas);
        gm.panelconexion = Panel("Panel-Conexion", canvas);
        gm.ColorCategoria = Imagen("Imagen-Color-Categoria", gm.PanelIntermedio.transform);
        gm.ImagenCategoria = Imagen("Imagen-Categoria", gm.PanelIntermedio.transform);
        gm.Categorias = Agregar<Animator>("Animador-Categorias", gm.PanelIntermedio.transform);
        gm.CantidadDImante = Imagen("Imagen-Diamantes", canvas);
        gm.IconoPremio = Imagen("Icono-Premio", gm.PanelPremio.transform);
        gm.btn_ayuda_cambio = Agregar<Button>("Boton-Ayuda-Cambio", gm.PanelPregunta.transform);
        gm.btn_ayuda_elimina = Agregar<Button>("Boton-Ayuda-Elimina", gm.PanelPregunta.transform);

        // Fills the instance that gm.Texto already refers to; the general labels sit on the canvas
        // and the rest under the panel they belong to.
        VariablesTextuales texto = gm.Texto;
        texto.lbl_monedas = Texto("lbl_monedas", canvas);
        texto.lbl_clienbtes = Texto("lbl_clienbtes", canvas);
        texto.lbl_crecimiento = Texto("lbl_crecimiento", canvas);
        texto.lbl_carisma = Texto("lbl_carisma", canvas);
        texto.lbl_tiempo = Texto("lbl_tiempo", canvas);
        texto.lbl_cambio = Texto("lbl_cambio", canvas);
        texto.lbl_elimina = Texto("lbl_elimina", canvas);
        texto.lbl_nombre_tarjeta = Texto("lbl_nombre_tarjeta", gm.PanelIntermedio.transform);
        texto.lbl_categoria_pregunta = Texto("lbl_categoria_pregunta", gm.PanelPregunta.transform);
        texto.lbl_pregunta = Texto("lbl_pregunta", gm.PanelPregunta.transform);
        texto.lbl_titulo_tarjeta = Texto("lbl_titulo_tarjeta", gm.PanelInformacion.transform);
        texto.lbl_contenido_tarjeta = Texto("lbl_contenido_tarjeta", gm.PanelInformacion.transform);
        texto.lbl_titulo_premio = Texto("lbl_titulo_premio", gm.PanelPremio.transform);
        // Each pass adds one button and its text, so botonesrespuesta[i] and lbl_btn_respuestas[i]
        // belong to the same answer button.
        for (int i = 0; i < 4; i++)
        {
            GameObject boton = Objeto("Boton-Respuesta-" + i, gm.PanelPregunta.transform);
            boton.AddComponent<Button>();
            texto.lbl_btn_respuestas.Add(Texto("Texto-Respuesta-" + i, boton.transform));
            gm.botonesrespuesta.Add(boton);
        }

        RelojPreguntaScript reloj = Objeto("RelojPreguntaScript").AddComponent<RelojPreguntaScript>();
        reloj.Barra_Tiempo = Objeto("Barra-Tiempo", gm.PanelPregunta.transform).transform;
        reloj.lbl_tiempo = Texto("Texto-Tiempo", gm.PanelPregunta.transform);
        // MaxTiempo is set to 30; the clock's bar and text live under Panel-Pregunta, while
        // Texto-Sin-Respuesta sits on the canvas.
        reloj.MaxTiempo = 30;
        reloj.Respuestamala = Texto("Texto-Sin-Respuesta", canvas);
    }
}
