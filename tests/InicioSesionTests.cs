/*
 * Tests the start scene's sign-up and sign-in flows. Form checks run on CloudMethods through C
 * commands, and "escribir" fills a field before the check reads it. Countries, registration
 * replies and login replies come from partida's server. LoginUnity's static id, token and role
 * show whether a sign-in worked, and success also shows as a change to scene 1 after a short
 * Esperar. Credentials saved in PlayerPrefs let scene 0 sign in again on its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Partida;

public class InicioSesionTests
{
    /// <summary>
    /// Looked up on every use, so it returns the CloudMethods of whichever scene is loaded at that
    /// moment.
    /// </summary>
    static CloudMethods Cloud { get { return Object.FindObjectOfType<CloudMethods>(); } }

    /// <summary>
    /// Fills the registration fields in the order the form checks them. Countries must be loaded
    /// before the dropdown index is set and validated, so pais 5 picks the fifth country after the
    /// placeholder.
    /// </summary>
    static void LlenarFormulario(string usuario, string nombre, int pais)
    {
        C("escribir Campo-Usuario " + usuario);
        C("llamar CloudMethods CheckEmptyFieldUser Campo-Usuario");
        C("escribir Campo-Nombre " + nombre);
        C("llamar CloudMethods CheckEmptyFieldName Campo-Nombre");
        C("escribir Campo-Apellido Pérez");
        C("llamar CloudMethods CheckEmptyFieldLastName Campo-Apellido");
        C("llamar CloudMethods CheckLoadedCountries");
        C("escribir Dropdown-Pais " + pais);
        C("llamar CloudMethods CheckValidCountry Dropdown-Pais");
    }

    /// <summary>
    /// Checking the email is the last step; in the tests below, once the other fields are set, the
    /// registration reply follows this call.
    /// </summary>
    static void EnviarCorreo()
    {
        C("escribir Campo-Correo luis@correo.co");
        C("llamar CloudMethods CheckEmail Campo-Correo");
    }

    [Fact]
    public void ElFormularioRevisaCadaCampo()
    {
        using (new Partida())
        {
            CloudMethods cloud = Cloud;
            C("llamar CloudMethods CheckEmptyFieldUser Campo-Usuario");
            Assert.False(cloud.userOk);
            C("escribir Campo-Usuario Luis");
            C("llamar CloudMethods CheckEmptyFieldUser Campo-Usuario");
            Assert.True(cloud.userOk);
            // "Luis" is stored as "luis", so usernames are kept in lower case.
            Assert.Equal("luis", cloud.usuario);

            C("escribir Campo-Contraseña clave");
            C("llamar CloudMethods CheckEmptyFieldPassword Campo-Contraseña");
            Assert.False(cloud.passOk);
            // An all-lowercase word is refused, while one with a capital letter, a digit and a dot
            // passes.
            C("escribir Campo-Contraseña Clave.1");
            C("llamar CloudMethods CheckEmptyFieldPassword Campo-Contraseña");
            Assert.True(cloud.passOk);

            // Empty name, last name and phone each fail, and a typed phone is kept exactly as
            // entered.
            C("llamar CloudMethods CheckEmptyFieldName Campo-Nombre");
            C("llamar CloudMethods CheckEmptyFieldLastName Campo-Apellido");
            C("llamar CloudMethods CheckEmptyFieldPhone Campo-Telefono");
            Assert.False(cloud.nameOk || cloud.lastNameOk || cloud.phoneOk);
            C("escribir Campo-Telefono 3001234567");
            C("llamar CloudMethods CheckEmptyFieldPhone Campo-Telefono");
            Assert.Equal("3001234567", cloud.telefono);

            // An address with no dot after the @ is refused; the email tooltip appears and its Ok
            // button is disabled.
            C("escribir Campo-Correo luis@correo");
            C("llamar CloudMethods CheckEmail Campo-Correo");
            Assert.False(cloud.mailOk);
            Assert.True(Visible("ToolTip-Email"));
            Assert.Equal("El correo es inválido.", Texto("Texto-ToolTip-Email"));
            Assert.False(Objeto<Button>("Boton-Ok-Correo").interactable);
            // SetEmptyEmail clears the stored address, so the next line sets one directly to give
            // the repeat check something to compare.
            C("llamar CloudMethods SetEmptyEmail Campo-Correo");
            Assert.Equal("", cloud.correo);
            cloud.correo = "luis@correo.co";
            C("escribir Campo-Repetir-Correo luis@correo.com");
            C("llamar CloudMethods CheckMatchEmails Campo-Repetir-Correo");
            Assert.False(cloud.reMailOk);

            // No country has been chosen yet, so the country check fails.
            C("llamar CloudMethods CheckValidCountry Dropdown-Pais");
            Assert.False(cloud.countryOk);
            C("escribir Toggle-Terminos true");
            C("llamar CloudMethods ChangeToggleValue Toggle-Terminos");
            Assert.True(cloud.termsOk);

            // An empty download code disables the sponsor Ok button and shows a toast, while a
            // typed code is kept.
            C("llamar CloudMethods CheckEmptySponsor Campo-Sponsor");
            Assert.False(Objeto<Button>("Boton-Ok-Sponsor").interactable);
            Assert.True(Dijo("Toast: El codigo de descarga esta vacío."));
            C("escribir Campo-Sponsor ABC");
            C("llamar CloudMethods CheckEmptySponsor Campo-Sponsor");
            Assert.Equal("ABC", cloud.sponsor);
        }
    }

    [Fact]
    public void LosPaisesLleganDelServidorHastaElUltimo()
    {
        using (new Partida())
        {
            C("llamar CloudMethods CheckLoadedCountries");
            // The list keeps a placeholder at index 0, ahead of the countries.
            Assert.Equal(new[] { "País...", "Colombia", "México", "Perú", "Ecuador", "Brasil" }, Cloud._pais);
            // The codes have no placeholder, so code index 4 matches country index 5, Brasil.
            Assert.Equal("BR-Brasil", Cloud.codigoPaises[4]);
        }
    }

    [Fact]
    public void SinServidorLosPaisesDanElAvisoDeConexion()
    {
        using (new Partida())
        {
            // With the origin redirected where the request fails, WWW's catch sets error and the
            // country load shows the connection toast.
            WWW.origenLocal = "http://127.0.0.1:9";
            C("llamar CloudMethods CheckLoadedCountries");
            Assert.True(Dijo("Toast: Imposible conectarse al servidor"));
        }
    }

    [Fact]
    public void ElRegistroMuestraCadaRespuestaDelServidor()
    {
        using (new Partida())
        {
            // The chosen country is what is sent, so the server passes it and its voucher check
            // refuses the registration.
            LlenarFormulario("luis", "Luis", 5);
            EnviarCorreo();
            Assert.False(Dijo("Alerta: País Invalido"));
            Assert.True(Dijo("Alerta: Para registrarse debe digitar un voucher de juegos"));

            // Setting a code and sending again gets past the voucher check, and the server then
            // rejects this code.
            C("escribir Campo-Sponsor ABC");
            C("llamar CloudMethods SetSponsor Campo-Sponsor");
            EnviarCorreo();
            Assert.True(Dijo("Alerta: El Código es inválido"));

            // Switching to the existing account's user and country 1 gets the duplicate-email
            // reply, and the email panel stays open.
            LlenarFormulario("ana", "Ana", 1);
            EnviarCorreo();
            Assert.True(Dijo("Alerta: Oops, parece que ya tienes una cuenta registrada con este email, luis@correo.co"));
            Assert.True(Visible("Panel-Correo"));

            // Emptying the stored name directly gets the name rejected and keeps the game on scene
            // 0.
            Cloud.nombre = "";
            EnviarCorreo();
            Assert.True(Dijo("Alerta: Nombre inválido"));
            Assert.Equal(0, Motor.escenaActual);
        }
    }

    [Fact]
    public void ElRegistroDesdeUnDispositivoConCuentaIniciaSesion()
    {
        using (Partida partida = new Partida())
        {
            // After a sign-in in this game, going back to scene 0 and registering the existing
            // user signs in instead of failing.
            partida.EntrarHome();
            C("escena 0");
            LlenarFormulario("ana", "Ana", 1);
            EnviarCorreo();
            Esperar(0.2f);
            Assert.Equal(1, Motor.escenaActual);
            Assert.Equal(partida.Ana.Id, LoginUnity.idUsuario);
        }
    }

    [Fact]
    public void UnUsuarioExistenteEntraYUnoNuevoPideElCodigo()
    {
        using (Partida partida = new Partida())
        {
            // An unknown user with no download code is sent to the sponsor panel first.
            C("llamar CloudMethods CheckExistingUser pedro");
            Assert.True(Visible("Panel-Sponsor"));

            // With the shared code set, the same call goes through and comes back with the name
            // alert, and the sponsor panel stays closed.
            UIHandler.codesponsor = "XYZ";
            Objeto<Transform>("Panel-Sponsor").gameObject.SetActive(false);
            C("llamar CloudMethods CheckExistingUser pedro");
            Esperar(0.1f);
            Assert.True(Dijo("Alerta: Nombre inválido"));
            Assert.False(Visible("Panel-Sponsor"));

            // A known user signs in, and the credentials are stored under the guest keys, which
            // the automatic sign-in below reads.
            C("llamar CloudMethods CheckExistingUser ana");
            Esperar(0.2f);
            Assert.Equal("ana", PlayerPrefs.GetString("invitado"));
            Assert.Equal("1234", PlayerPrefs.GetString("contraseñaInv"));
            Assert.Equal(1, Motor.escenaActual);
        }
    }

    [Fact]
    public void ElInicioDeSesionCargaLosDatosYAbreElHome()
    {
        using (Partida partida = new Partida())
        {
            // The guest role reads its credentials from PlayerPrefs; a wrong password gives the
            // alert and leaves the game on scene 0.
            PlayerPrefs.SetString("invitado", "ana");
            PlayerPrefs.SetString("contraseñaInv", "mala");
            C("llamar LoginUnity RolUsuario invitado");
            Esperar(0.2f);
            Assert.True(Dijo("Alerta: Usuario o contraseña incorrectos"));
            Assert.Equal(0, Motor.escenaActual);

            PlayerPrefs.SetString("contraseñaInv", "1234");
            C("llamar LoginUnity RolUsuario invitado");
            Esperar(0.2f);
            // The right password loads the account: id and token match the server's, the role is
            // saved, and the name and 25 merlines reach the game data and the home labels.
            Assert.Equal(1, Motor.escenaActual);
            Assert.Equal(partida.Ana.Id, LoginUnity.idUsuario);
            Assert.Equal(partida.Ana.Token, LoginUnity.token);
            Assert.Equal("invitado", PlayerPrefs.GetString("rol"));
            Assert.Equal("ana", DatosScripts.instance.DatosUsuatioTextuales.NombreUsuario);
            Assert.Equal(25, Datos.CantidadMerlines);
            Assert.Equal("ana", Texto("Texto-Nombre"));
        }
    }

    [Fact]
    public void ElRolElegidoIniciaSesion()
    {
        using (Partida partida = new Partida())
        {
            // EntrarComoMiembro leaves the member role in LoginUnity.
            partida.EntrarComoMiembro();
            Assert.Equal("miembro", LoginUnity.rolUsuario);
        }
    }

    [Theory]
    [InlineData("miembro", "usuario", "contraseña")]
    [InlineData("invitado", "invitado", "contraseñaInv")]
    public void ConUnRolGuardadoLaEscenaDeInicioEntraSola(string rol, string claveUsuario, string claveContraseña)
    {
        using (Partida partida = new Partida())
        {
            // Each role has its own PlayerPrefs keys; loading scene 0 with a saved role and
            // credentials signs in without any command.
            PlayerPrefs.SetString("rol", rol);
            PlayerPrefs.SetString(claveUsuario, "ana");
            PlayerPrefs.SetString(claveContraseña, "1234");
            C("escena 0");
            Esperar(0.2f);
            Assert.Equal(1, Motor.escenaActual);
            Assert.Equal(partida.Ana.Id, LoginUnity.idUsuario);
        }
    }

    [Fact]
    public void LosDatosDelJugadorSeGuardanYVuelvenAlEntrar()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarHome();
            Datos.CantidadMonedas = 70;
            Datos.CantidadClientes = 12;
            Datos.CantidadAyudaCambio = 2;
            // Sends the edited counters, then sends 5 merlines. The account then reads 5, so the
            // server's count is replaced, not added to.
            C("llamar DatosScripts FuncionEnviarDadosUsuario");
            C("llamar DatosScripts FuncionEnviarMerlines 5");
            Esperar(1);
            // SendTime false records at least a second of play and returns to scene 0.
            C("llamar Cronometro SendTime false");
            Assert.Equal(5, partida.Ana.Merlines);
            Assert.True(partida.Ana.Tiempo >= 1);
            Assert.Equal(0, Motor.escenaActual);

            // The saved role signs in again, and the data comes back from the server.
            Datos.CantidadMonedas = 0;
            // Local coins are zeroed first, so the 70 read back can only come from the server.
            Esperar(0.2f);
            Assert.Equal(1, Motor.escenaActual);
            Assert.Equal(70, Datos.CantidadMonedas);
            Assert.Equal(12, Datos.CantidadClientes);
            Assert.Equal(2, Datos.CantidadAyudaCambio);
            Assert.Equal(5, Datos.CantidadMerlines);
            Assert.Equal("70", Texto("Texto-Monedas"));
        }
    }

    [Fact]
    public void LosTerminosAbrenSuEnlaceYSalirCierraElJuego()
    {
        using (new Partida())
        {
            C("llamar CloudMethods TermsAndConditions");
            Assert.True(Dijo("Abrir URL: https://docs.example/doc/Terminos_y_Condiciones.pdf"));
            // Language setting 2 switches the terms link to a different document.
            PlayerPrefs.SetInt("idioma", 2);
            C("llamar CloudMethods TermsAndConditions");
            Assert.True(Dijo("Abrir URL: https://docs.example/doc/terms.pdf"));
            // Salir on the start scene closes the game.
            C("llamar CloudMethods Salir");
            Assert.True(Application.cerrada);
        }
    }
}
