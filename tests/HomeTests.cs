/*
 * Tests the home scene from start to finish. Each test opens a Partida and signs in through
 * EntrarHome or EntrarComoMiembro. It then drives the game with text commands passed to C, moves
 * time forward with Esperar or Motor.Cuadro, and checks on-screen text, panel visibility, sprite
 * names, console history and what partida's server recorded. The static Datos counters are set
 * directly to put the player in a chosen state, and a later command makes the scene read them.
 * Every test wraps its steps in a using block, so the Partida is disposed when the test ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Partida;

public class HomeTests
{
    [Fact]
    public void ElPerfilMuestraElRangoSusMetasYElDesempeño()
    {
        using (Partida partida = new Partida())
        {
            // Entering fresh shows the first rank with goals of 10 clients, 60 personal growth and
            // 30 charisma.
            partida.EntrarHome();
            Assert.Equal("Novato", Texto("Texto-Rango"));
            Assert.Equal(new[] { "10", "60", "30" }, new[] { Texto("Texto-Meta-Clientes"), Texto("Texto-Meta-Crecimiento"), Texto("Texto-Meta-Carisma") });

            // Changing the counters does not update the labels by itself; reloading scene 1 below
            // is what makes the home read them again.
            Datos.CantidadClientes = 25;
            Datos.CantidadCrecimientoPersonal = 250;
            Datos.CantidadCarisma = 100;
            Datos.CantidadPreguntasBien = 7;
            Datos.CantidadPreguntasMal = 3;
            // 42.6 is shown rounded to a whole percent, so the label reads 43%.
            Datos.PorcentajeCrecimientoPersonal = 42.6f;
            Datos.CantidadMonedas = 35;
            C("escena 1");
            Assert.Equal("Bronce", Texto("Texto-Rango"));
            Assert.Equal("Bronce", Texto("Texto-Rango-Desempeño"));
            Assert.Equal("Icono-Rango-1", Objeto<UnityEngine.UI.Image>("Imagen-Rango").sprite.name);
            // At Bronze the goals move to 20, 200 and 180, and the rank image is icon 1.
            Assert.Equal(new[] { "20", "200", "180" }, new[] { Texto("Texto-Meta-Clientes"), Texto("Texto-Meta-Crecimiento"), Texto("Texto-Meta-Carisma") });
            Assert.Equal("25", Texto("Texto-Clientes"));
            Assert.Equal("7", Texto("Texto-Preguntas-Bien"));
            Assert.Equal("3", Texto("Texto-Preguntas-Mal"));
            Assert.Equal("43%", Texto("Texto-Porcentaje-Crecimiento"));
            Assert.Equal("0%", Texto("Texto-Porcentaje-Liderazgo"));
            // CantidadMerlines is never set in this test, so the 25 shown is the count the
            // signed-in account brought on entry.
            Assert.Equal("25", Texto("Texto-Merlines"));

            // With charisma and growth at 600 and 40 clients the rank reaches Diamond; here the
            // purchase call is what refreshes the labels.
            Datos.CantidadCarisma = 600;
            Datos.CantidadCrecimientoPersonal = 600;
            Datos.CantidadClientes = 40;
            // Item 0 costs 30: 35 coins minus 30 leaves the 5 asserted below.
            C("llamar TiendaScripts ComprarAsset 0");
            Assert.Equal("Diamante", Texto("Texto-Rango"));
            Assert.Equal("5", Texto("Texto-Monedas"));
        }
    }

    [Fact]
    public void LaFotoDePerfilElegidaVuelveEnElSiguienteInicio()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            Assert.Equal("Perfil-0", Objeto<UnityEngine.UI.Image>("Banner-Perfil").sprite.name);
            C("llamar HomeScripts botonesfotoPperfiñ 2");
            Assert.Equal("Perfil-2", Objeto<UnityEngine.UI.Image>("Banner-Perfil").sprite.name);
            // Reloading the home still shows picture 2, so the chosen picture outlives the scene
            // and is not kept only on the Image.
            C("escena 1");
            Assert.Equal("Perfil-2", Objeto<UnityEngine.UI.Image>("Banner-Perfil").sprite.name);
        }
    }

    [Fact]
    public void LosPanelesSeAbrenSoloConSesionSalvoJugadorYOpciones()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            // The player panel is open on arrival, and activating another panel hides the one
            // shown before it.
            Assert.True(Visible("Panel-Player"));
            C("llamar Animacion_Efectos_Scripts FuncionActivarPanel Panel-Tienda");
            Assert.True(Visible("Panel-Tienda"));
            Assert.False(Visible("Panel-Player"));

            // With the user id at 0, the achievements panel is refused with an alert and the shop
            // panel stays open.
            LoginUnity.idUsuario = 0;
            C("llamar Animacion_Efectos_Scripts FuncionActivarPanel Panel-Logros");
            Assert.True(Dijo("Alerta: Para disfrutar de todo nuestro contenido inicia sesión."));
            Assert.True(Visible("Panel-Tienda"));
            // Options opens even without a session and replaces the shop panel.
            C("llamar Animacion_Efectos_Scripts FuncionActivarPanel Panel-Opciones");
            Assert.True(Visible("Panel-Opciones"));
            Assert.False(Visible("Panel-Tienda"));

            Animator botones = Objeto<Animator>("Botones-Home");
            // Button index 3 sets only the animator flag "03", and the other three flags read
            // false.
            C("llamar Animacion_Efectos_Scripts FuncionAnimacionBotonesInicio 3");
            Assert.Equal(new[] { false, false, true, false }, new[] { "01", "02", "03", "04" }.Select(botones.GetBool));
            Animator ruleta = Objeto<Animator>("Boton-Ruleta");
            // The roulette animator takes an option number, here raising Opcion-02; the second
            // method clears it again.
            C("llamar Animacion_Efectos_Scripts FuncionAnimacionBotonesRuleta_01 2");
            Assert.True(ruleta.GetBool("Opcion-02"));
            C("llamar Animacion_Efectos_Scripts FuncionAnimacionBotonesRuleta_02");
            Assert.False(ruleta.GetBool("Opcion-02"));

            // Pressing Escape while the roulette play panel is open brings up the sign-out
            // confirmation.
            C("llamar HomeScripts btn_jugar");
            Assert.True(Visible("Panel-Jugar-Ruleta"));
            Assert.False(Visible("Panel-Cerrar-Sesion"));
            C("tecla Escape");
            Assert.True(Visible("Panel-Cerrar-Sesion"));
        }
    }

    [Fact]
    public void LaSugerenciaRechazaCadaCampoVacioYSeEnviaCompleta()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            C("llamar Animacion_Efectos_Scripts FuncionActivarPanel Panel-Preguntas");
            string[] campos = { "Campo-Pregunta", "Campo-Respuesta-Correcta", "Campo-Opcion-1", "Campo-Opcion-2", "Campo-Opcion-3", "Campo-Opcion-4", "Campo-Informacion" };
            string[] avisos = { "una pregunta", "la respuesta correcta", "la opción 1", "la opción 2", "la opción 3", "la opción 4", "la información" };
            // Each send names the first empty field in form order. Filling field i with "texto i"
            // moves the complaint on to the next field, so seven sends cover all seven checks.
            for (int i = 0; i < campos.Length; i++)
            {
                C("llamar HomeScripts FuncionEnviarPregunta");
                Assert.Equal("Toast: No ha escrito " + avisos[i], Consola.Historial.Last());
                C("escribir " + campos[i] + " texto " + i);
            }
            // A complete form asks for a category before anything reaches the server.
            C("llamar HomeScripts FuncionEnviarPregunta");
            Assert.True(Visible("Panel-Eleccion-Categoria"));
            Assert.Empty(partida.Servidor.Sugerencias);
            // Choosing category 3 sends the suggestion. The recorded entry begins with author,
            // role, category, the question text and the first option's text.
            C("llamar HomeScripts SeleccionCategoriaPregunta 3");
            Assert.False(Visible("Panel-Eleccion-Categoria"));
            Assert.True(Dijo("Toast: Pregunta correctamente enviada"));
            Assert.StartsWith("Multiple de ana (invitado), categoría 3: texto 0 | texto 2*-*", partida.Servidor.Sugerencias.Single());

            // Switching to true/false shows that panel and adds a required choice of answer.
            C("llamar HomeScripts FuncionTipoPreguntaFoV");
            Assert.True(Visible("Panel-FalsoVerdadero"));
            Assert.False(Visible("Panel-Multiple"));
            C("llamar HomeScripts FuncionEnviarPregunta");
            Assert.Equal("Toast: No ha elegido verdadero o falso", Consola.Historial.Last());
            C("llamar HomeScripts FuncionVerdadero");
            Assert.Equal("Verdadero-Elegido", Objeto<UnityEngine.UI.Image>("Boton-Verdadero").sprite.name);
            // A true/false question also waits for a category, so the server still holds a single
            // entry until one is picked.
            C("llamar HomeScripts FuncionEnviarPregunta");
            Assert.Single(partida.Servidor.Sugerencias);
            C("llamar HomeScripts SeleccionCategoriaPregunta 2");
            Assert.StartsWith("Falso o Verdadero de ana (invitado), categoría 2: texto 0 |  | Verdadero", partida.Servidor.Sugerencias.Last());
            // Emptying the information field shows that it is still required in true/false mode.
            C("escribir Campo-Informacion");
            C("llamar HomeScripts FuncionEnviarPregunta");
            Assert.Equal("Toast: No ha escrito la información", Consola.Historial.Last());

            // Resetting empties the text boxes and returns the form to the multiple-choice panel.
            C("llamar HomeScripts Reiniciarcajasdetexto");
            Assert.Equal("", Objeto<UnityEngine.UI.InputField>("Campo-Pregunta").text);
            Assert.True(Visible("Panel-Multiple"));
        }
    }

    [Fact]
    public void ElReporteDeErrorSeEnviaYVaciaLaCaja()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            // An empty report is refused with a toast.
            C("llamar HomeScripts funcionenviarerror");
            Assert.True(Dijo("Toast: No ha escrito el error"));
            C("escribir Campo-Error La ruleta no gira");
            C("llamar HomeScripts funcionenviarerror");
            // The recorded report begins with the bug tag and its author and ends with the typed
            // text. The box is emptied after a successful send.
            Assert.EndsWith("| La ruleta no gira", partida.Servidor.Sugerencias.Single());
            Assert.StartsWith("bug de ana", partida.Servidor.Sugerencias.Single());
            Assert.Equal("", Objeto<UnityEngine.UI.InputField>("Campo-Error").text);

            // A report that does not reach the server says so and goes back into its box.
            WWW.origenLocal = "http://127.0.0.1:9";
            // WWW rewrites any URL under Origen to origenLocal when that is set, so this send goes
            // to the address just assigned, and the catch in WWW fills error.
            C("escribir Campo-Error El reloj se detiene");
            C("llamar HomeScripts funcionenviarerror");
            Assert.Equal("Toast: Error al enviar la pregunta", Consola.Historial.Last());
            Assert.Equal("El reloj se detiene", Objeto<UnityEngine.UI.InputField>("Campo-Error").text);
        }
    }

    [Fact]
    public void LaTiendaVendeAyudasYCanjeaMerlines()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            // Item 1 is priced at 40, so 45 coins leave 5. One change-help is added and shows up
            // in the account's saved data.
            Assert.Equal("$ 40", Texto("Texto-Precio-1"));
            Datos.CantidadMonedas = 45;
            C("llamar TiendaScripts ComprarAsset 1");
            Assert.Equal(5, Datos.CantidadMonedas);
            Assert.Equal(1, Datos.CantidadAyudaCambio);
            Assert.True(Dijo("Toast: Compra Exitosa"));
            Assert.True(Dijo("Sonido: Sonido-Compra"));
            Assert.Contains("<CantidadAyudaCambio>1</CantidadAyudaCambio>", partida.Ana.Datos);

            // Item 2 costs more than the 5 coins left. Because merlines remain, the refusal adds
            // the hint to exchange them, and no help is granted.
            C("llamar TiendaScripts ComprarAsset 2");
            Assert.True(Dijo("Toast: No tiene las suficientes monedas.\nPuedes canjear tu merlines por monedas."));
            Assert.Equal(0, Datos.CantidadAyudadElimina);

            // Exchanging 25 merlines adds 250 coins, at 10 per merlin: 5 + 250 = 255. Both the
            // local and the server merlin counts drop to 0.
            C("escribir Campo-Canjear 25");
            C("llamar TiendaScripts CanjearMerlines");
            Assert.Equal(0, Datos.CantidadMerlines);
            Assert.Equal(255, Datos.CantidadMonedas);
            Assert.Equal(0, partida.Ana.Merlines);
            Assert.True(Dijo("Toast: Canjeo Exitoso"));
            Assert.Equal("255", Texto("Texto-Monedas"));

            // With no merlines left the exchange is refused, and a failed purchase no longer
            // carries the exchange hint.
            C("llamar TiendaScripts CanjearMerlines");
            Assert.True(Dijo("Toast: No tienes Merlines."));
            Datos.CantidadMonedas = 0;
            C("llamar TiendaScripts ComprarAsset 2");
            Assert.True(Dijo("Toast: No tiene las suficientes monedas."));
        }
    }

    [Fact]
    public void LosLogrosSeAbrenA10_80Y150RespuestasDeSuCategoria()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            // The 15 achievements come three per category, at 10, 80 and 150 answers. 80 unlocks 0
            // and 1, 150 unlocks all of 9 to 11, and 9 answers unlock none.
            Datos.CantidadPreguntasAdquisicionClientes = 80;
            Datos.CantidadPreguntasLiderazgo = 150;
            Datos.CantidadPreguntasReclutamiento = 9;
            C("llamar TablaLogrosScripts FuncionAvilitarLogros");
            bool[] esperados = { true, true, false, false, false, false, false, false, false, true, true, true, false, false, false };
            Assert.Equal(esperados, Enumerable.Range(0, 15).Select(i => Objeto<LogroScript>("Logro-" + i).EstadoLogro));
            // Each unlocked achievement has its padlock object inactive, and each locked one has
            // it active.
            Assert.Equal(esperados, Enumerable.Range(0, 15).Select(i => !Motor.Buscar("Candado-" + i).activeSelf));

            // Dropping to 10 answers and checking again locks achievement 1 once more, so the
            // check also locks and does not only unlock.
            Datos.CantidadPreguntasAdquisicionClientes = 10;
            C("llamar TablaLogrosScripts FuncionAvilitarLogros");
            Assert.True(Objeto<LogroScript>("Logro-0").EstadoLogro);
            Assert.False(Objeto<LogroScript>("Logro-1").EstadoLogro);
            Assert.True(Motor.Buscar("Candado-1").activeSelf);
        }
    }

    [Fact]
    public void SalirCierraAlInvitadoYAlMiembroDespuesDeEnviarSuTiempo()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            // A guest closes at once, and no time is added to the account.
            C("llamar HomeScripts salir");
            Assert.True(Application.cerrada);
            Assert.Equal(0, partida.Ana.Tiempo);
        }
        using (Partida partida = new Partida())
        {
            partida.EntrarComoMiembro();
            // After two seconds a member has time to report. The first salir starts sending it;
            // the second comes before any frame runs, so it is refused with a toast and the game
            // stays open.
            Esperar(2);
            HomeScripts home = Object.FindObjectOfType<HomeScripts>();
            home.salir();
            home.salir();
            Assert.True(Dijo("Toast: Enviando tiempo, no es posible cerrar el juego en estos momentos."));
            Assert.False(Application.cerrada);
            Assert.True(partida.Ana.Tiempo >= 1);
            // Once one frame has run, the game is closed.
            Motor.Cuadro();
            Assert.True(Application.cerrada);
        }
    }

    [Fact]
    public void CerrarSesionBorraLoGuardadoYVuelveAlInicioSinEntrar()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            Assert.Equal("invitado", PlayerPrefs.GetString("rol"));
            // Signing out removes the timer and inactivity objects at once, then moves to scene 0
            // after a short wait.
            C("llamar HomeScripts SignOut");
            Assert.Null(Object.FindObjectOfType<Cronometro>());
            Assert.Null(Object.FindObjectOfType<InactivityManager>());
            Esperar(0.5f);
            Assert.Equal(0, Motor.escenaActual);
            Assert.True(Dijo("Facebook: LogOut"));
            // The three saved strings are joined, so a single assertion proves that all of them
            // are empty.
            Assert.Equal("", PlayerPrefs.GetString("rol") + PlayerPrefs.GetString("invitado") + PlayerPrefs.GetString("contraseñaInv"));
            Assert.Equal(0, LoginUnity.idUsuario);
        }
        using (Partida partida = new Partida())
        {
            partida.EntrarComoMiembro();
            Esperar(2);
            // A member's sign-out also sends the elapsed time and clears the role.
            C("llamar HomeScripts SignOut");
            Esperar(0.5f);
            Assert.True(partida.Ana.Tiempo >= 1);
            Assert.Equal(0, Motor.escenaActual);
            Assert.Equal("", LoginUnity.rolUsuario);
            Assert.Equal(0, LoginUnity.idUsuario);
        }
    }

    [Fact]
    public void LosEnlacesSeAbrenYLaTeclaAtrasCierraElJuego()
    {
        using (Partida partida = new Partida())
        {
            // The start scene loads an ad when it is created, and Escape there goes through the ad
            // plugin's back handler and closes the game.
            Assert.True(Dijo("StartApp: loadAd (no se muestra ningún anuncio)"));
            C("tecla Escape");
            Assert.True(Dijo("StartApp: onBackPressed(StartAppBackPlugin)"));
            Assert.True(Application.cerrada);

            partida.EntrarHome();
            // Openmerlim opens the root of the Origen address.
            C("llamar HomeScripts Openmerlim");
            Assert.True(Dijo("Abrir URL: https://solrenia.example/"));
        }
    }
}
