/*
 * Drives a sign-up and auto-login screen. UI event handlers check input fields, set one flag per
 * field and copy accepted values into public fields, which the registration coroutine then posts
 * to the server. On start, a role saved in PlayerPrefs sends the player straight into the
 * LoginUnity role flow; otherwise the device identifier is prepared for later requests. The
 * country list is downloaded once into two parallel arrays that both the country dropdown and the
 * registration country code read. Server replies are plain strings matched exactly, each mapped to
 * a localized alert; the success replies save guest credentials and hand control to LoginUnity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CloudMethods : MonoBehaviour
{
    /// <summary>
    /// Both registration and the existing-user check join these two values as "userGame:passGame"
    /// and send them in the User-Agent header of the request.
    /// </summary>
    public static string userGame = "com.vallevex.Auth";
    public static string passGame = "YOUR_GAME_PASSWORD";
    /// <summary>
    /// CheckEmptySponsor sets btnOkSponsor's interactable state, and CheckEmail sets btnOkMail's
    /// through SetOkButtonInteractable.
    /// </summary>
    public Button btnOkMail, btnOkSponsor;
    /// <summary>
    /// CheckEmail shows this tooltip whenever mailOk is false, and sets the text of its child Text
    /// component to the localized message.
    /// </summary>
    public GameObject toolTipEmailInvalido;

    #region Important
    //VALORES DEL SERVIDOR
    public string idJuego;
    public string nombre;
    public string apellido;
    public string pais;
    public string usuario;
    public string correo;
    public string sponsor;
    public string telefono;
    /// <summary>
    /// Built as "ANDROID_" plus SystemInfo.deviceUniqueIdentifier. Start sets it only when no role
    /// is saved, and RegistrarUsuario and CheckExistingUser rebuild it before every request, so
    /// each request has it even after an auto-login.
    /// </summary>
    public static string imeiDEVICE;
    /// <summary>
    /// Static, so every instance shares it; btn_rol_usuario, AutomaticFBLogin and SetRol set it,
    /// the last two together with LoginUnity.rolUsuario.
    /// </summary>
    public static string ROLUSUARIO;
    #endregion

    public GameObject cronometro;

    /// <summary>
    /// Each flag is set by its matching Check* or ChangeToggleValue handler and holds only the
    /// result of the most recent call, so a field that was never edited stays false.
    /// </summary>
    public bool nameOk = false;
    public bool lastNameOk = false;
    public bool countryOk = false;
    public bool userOk = false;
    public bool mailOk = false;
    public bool reMailOk = false;
    public bool passOk = false;
    public bool rePassOk = false;
    public bool phoneOk = false;
    public bool termsOk = false;
    //Selector de un Rol de Usuario
    public void btn_rol_usuario(string opcion)
    {
        // The role is stored before the null check, so it is kept even when there is no LoginUnity
        // to pass it to yet.
        ROLUSUARIO = opcion;
        // LGUN is assigned in Start, so a call that arrives before Start has run only records the
        // role.
        if (LGUN != null)
        {
            LGUN.RolUsuario(ROLUSUARIO);
        }
    }
    //PANELES Y VENTANAS
    public GameObject panelCargando;
    public GameObject panelSponsor;
    public GameObject panelCorreo;

    /// <summary>
    /// 
    /// Metodos para el auto-login
    /// 
    /// </summary>

    public void AutomaticLogin()
    {
        // Searches the scene on each call instead of using LGUN, so it still works when called
        // from Start, where LGUN has only just been found.
        LoginUnity lgun = FindObjectOfType<LoginUnity>();
        if (lgun != null)
        {
            // For the "miembro" role, the role comes from PlayerPrefs into LoginUnity's static
            // field only; ROLUSUARIO is left as it was, unlike in AutomaticFBLogin.
            LoginUnity.rolUsuario = PlayerPrefs.GetString("rol");
            lgun.RolUsuario(LoginUnity.rolUsuario);
        }
    }

    /// <summary>
    /// 
    /// Metodos para el auto-login facebook
    /// 
    /// </summary>
    public void AutomaticFBLogin()
    {
        // Chained assignment: both static role fields receive the saved "rol" string before the
        // scene is searched, so they are set even if no LoginUnity exists.
        ROLUSUARIO = LoginUnity.rolUsuario = PlayerPrefs.GetString("rol");
        LoginUnity lgun = FindObjectOfType<LoginUnity>();
        if (lgun != null)
        {
            lgun.RolUsuario(LoginUnity.rolUsuario);
        }
    }

    public void SetRol(string rol)
    {
        ROLUSUARIO = LoginUnity.rolUsuario = rol;
    }

    public void CheckEmptySponsor(InputField input)
    {
        // The OK button is enabled only for non-empty text. Empty text also clears sponsor and
        // shows a localized toast, so an earlier sponsor value is not reused.
        btnOkSponsor.interactable = !string.IsNullOrEmpty(input.text);
        
        if (!string.IsNullOrEmpty(input.text))
        {
            sponsor = input.text;
        }
        else
        {
            sponsor = string.Empty;
            IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma(string.Empty, "El codigo de descarga esta vacío.", "O download do código está vazio.", "The download code is empty."));
            Debug.Log("Sponsor is empty");
        }
    }

    #region Local
    /// <summary>
    /// Each entry is "code-name" built from two consecutive pieces of the server reply; entry i
    /// belongs to the name in _pais[i + 1].
    /// </summary>
    public string[] codigoPaises;
    /// <summary>
    /// Index 0 holds the localized placeholder, so dropdown indexes map straight onto this array
    /// and real countries start at 1.
    /// </summary>
    public string[] _pais;
    private LoginUnity LGUN;
    #endregion

    void Start()
    {
        LGUN = FindObjectOfType<LoginUnity>();
        // A saved role means a previous login: "miembro" goes through AutomaticLogin and any other
        // non-empty role through AutomaticFBLogin.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("rol")))
        {
            if (PlayerPrefs.GetString("rol").Equals("miembro"))
            {
                AutomaticLogin();
            }
            else
            {
                AutomaticFBLogin();
            }
            // Returning here skips the device-id assignment below; the request methods set
            // imeiDEVICE themselves before use.
            return;
        }
        imeiDEVICE = "ANDROID_" + SystemInfo.deviceUniqueIdentifier;
    }

    public void CheckLoadedCountries()
    {
        // Downloads only when the array is empty; once loaded, CargarPaises is not reached from
        // here.
        if (_pais.Length <= 0)
        {
            CargarPaises();
        }
    }

    public void CheckEmptyFieldUser(InputField input)
    {

        string value = string.Empty;
        if (string.IsNullOrEmpty(input.text))
        {
            value = HS.HSClass.cambiarIdioma(string.Empty, "El usuario está vacio.", "O usuário está vazio.", "The username is empty.");
            userOk = false;
        }
        else
        {
            userOk = true;
            // Stored in lower case, so "Ana" and "ana" register as the same username; the field's
            // own text is not changed here (ToLowerText does that).
            usuario = input.text.ToLower();
        }
    }

    public void CheckEmptyFieldPassword(InputField input)
    {
        string value = string.Empty;
        if (string.IsNullOrEmpty(input.text))
        {
            value = HS.HSClass.cambiarIdioma(string.Empty, "La contraseña está vacía.", "La contraseña está vacía.", "The password is empty.");
            passOk = false;
        }
        else if (!HS.HSClass.EsTextoValido(input.text))
        {
            // HS.HSClass.EsTextoValido decides validity; the message states the rule the user
            // sees: at least 6 characters, a number, a dot and a capital.
            value = HS.HSClass.cambiarIdioma(string.Empty, "Al menos 6 caracteres, un número, un punto y una mayúscula", "Pelo menos 6 caracteres, um número, um ponto e uma de capital", "At least 6 characters, a number, a dot and a capital");
            passOk = false;
        }
        else
        {
            passOk = true;
        }
    }

    public void CheckMatchPasswords(InputField input)
    {
        string value = string.Empty;
    }

    public void CheckEmptyFieldName(InputField input)
    {
        string value = string.Empty;
        if (string.IsNullOrEmpty(input.text))
        {
            value = HS.HSClass.cambiarIdioma(string.Empty, "El nombre está vacio.", "O nome está vazio.", "The name is empty.");
            nameOk = false;
        }
        else
        {
            nameOk = true;
            nombre = input.text;
        }
    }

    public void CheckEmptyFieldLastName(InputField input)
    {
        string value = string.Empty;
        if (string.IsNullOrEmpty(input.text))
        {
            value = HS.HSClass.cambiarIdioma(string.Empty, "Apellido está vacio.", "Nome está vazio.", "The lastname is empty.");
            lastNameOk = false;
        }
        else
        {
            lastNameOk = true;
            apellido = input.text;
        }
    }

    public void CheckEmail(InputField input)
    {
        string value = string.Empty;
        if (string.IsNullOrEmpty(input.text))
        {
            value = HS.HSClass.cambiarIdioma(string.Empty, "El correo está vacío.", "Mail é inválido.", "The email is empty.");
            mailOk = false;
        }
        else if (!HS.HSClass.EsEmailValido(input.text))
        {
            toolTipEmailInvalido.SetActive(true);
            value = HS.HSClass.cambiarIdioma(string.Empty, "El correo es inválido.", "Mail é inválido.", "Invalid email.");
            mailOk = false;
        }
        else
        {
            // A valid address is stored, the email panel is hidden and registration starts at
            // once, so the other field flags are not consulted at this point.
            mailOk = true;
            correo = input.text;
            panelCorreo.SetActive(false);
            RegistrarUsuario();
        }

        // Runs for all three branches: the tooltip is visible exactly when the address was
        // rejected, and its text is the message chosen above, which stays empty on success.
        toolTipEmailInvalido.SetActive(!mailOk);
        toolTipEmailInvalido.GetComponentInChildren<Text>().text = value;
        SetOkButtonInteractable(btnOkMail, mailOk);
    }

    private void SetOkButtonInteractable(Button button, bool interactable)
    {
        button.interactable = interactable;
    }

    public void EmptySponsor()
    {
        sponsor = string.Empty;
    }

    public void CheckMatchEmails(InputField input)
    {
        string value = string.Empty;
        // Compares, case-sensitively, with correo as left by CheckEmail or SetEmptyEmail, so those
        // must run first for a match.
        if (!correo.Equals(input.text))
        {
            value = HS.HSClass.cambiarIdioma(string.Empty, "Los correos no coinciden.", "Mails não coincidem.", "The emails do not match.");
            reMailOk = false;
        }
        else
        {
            reMailOk = true;
        }
    }
    public void CheckEmptyFieldPhone(InputField input)
    {
        string value = string.Empty;
        if (string.IsNullOrEmpty(input.text))
        {
            value = HS.HSClass.cambiarIdioma(string.Empty, "Telefono está vacío.", "Telefone está vazio.", "The phone is empty.");
            phoneOk = false;
        }
        else
        {
            phoneOk = true;
            telefono = input.text;
        }
    }

    public void CheckValidCountry(Dropdown item)
    {
        string value = string.Empty;
        // Dropdown index 0 is the placeholder entry, so choosing it counts as no country.
        if (item.value == 0)
        {
            value = HS.HSClass.cambiarIdioma(string.Empty, "Selecciona un país.", "Selecione um país.", "Choose a country.");
            countryOk = false;
        }
        else
        {
            countryOk = true;
            // Because _pais[0] is the placeholder, index 3 in the dropdown reads _pais[3], the
            // third country downloaded.
            pais = _pais[item.value];
        }
    }

    public void SetSponsor(InputField input)
    {
        sponsor = input.text;
    }

    public void ToLowerText(InputField text)
    {
        text.text = text.text.ToLower();
    }

    // OBTENER LOS PAISES DESDE EL SERVER
    public void CargarPaises()
    {
        // When countries are already loaded, only the placeholder at index 0 is re-localized for
        // the current language and no request is made.
        if (_pais.Length > 0)
        {
            ManagerIdiomaScript idioma = FindObjectOfType<ManagerIdiomaScript>();
            // The three strings follow the order used throughout the file: Spanish, Portuguese,
            // English.
            _pais[0] = HS.HSClass.cambiarIdiomaViaVariable(idioma.IDIOMAJUEGO, _pais[0], new string[] { "País...", "País...", "Country..." });
            return;
        }
        // The argument is sent, trimmed, as the "contra" form field of the country request.
        StartCoroutine(IECargarPaises("YOUR_COUNTRIES_PASSWORD"));
    }

    IEnumerator IECargarPaises(string contraseña)
    {
        var logForm = new WWWForm();
        logForm.AddField("contra", contraseña.Trim());
        var www = new WWW(URls.urlCargarPaises, logForm);
        yield return www;
        string data = www.text.Trim();

        if (string.IsNullOrEmpty(www.error))
        {
            // The reply is a flat '*'-separated list read in pairs. For "A*B*C*D*", split gives 5
            // pieces, so (5 - 1) / 2 = 2 pairs: codigoPaises becomes ["A-B", "C-D"] and _pais
            // becomes [placeholder, "B", "D"].
            string[] datos = data.Split('*');

            int x = 0;
            int z = 1;

            // Integer division drops any odd leftover piece; a reply of 4 pieces without a
            // trailing '*' yields (4 - 1) / 2 = 1 pair, so the last pair is lost.
            codigoPaises = new string[(datos.Length - 1) / 2];
            _pais = new string[codigoPaises.Length + 1];
            _pais[0] = HS.HSClass.cambiarIdioma(_pais[0], "País...", "País...", "Country...");

            for (int i = 0; i < codigoPaises.Length; i++)
            {
                codigoPaises[i] = datos[x] + "-" + datos[z];
                // Shifted by one so that _pais[0] stays the placeholder written just above.
                _pais[i+1] = datos[z];
                x = x + 2;
                z = z + 2;
            }
        }
        else
        {
            // On a network error both arrays are left as they were, so CheckLoadedCountries tries
            // again on its next call.
            Debug.LogError("Ha ocurrido un error durante la conexion al servidor");
            IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma(string.Empty, "Imposible conectarse al servidor", "Não é possível conectar ao servidor", "Unable to connect to the server"));
        }
    }

    private bool CamposValidos()
    {
        return (userOk && passOk && rePassOk && nameOk && lastNameOk && mailOk && reMailOk && countryOk && phoneOk && termsOk);
    }

    public void RegistrarUsuario()
    {
        imeiDEVICE = "ANDROID_" + SystemInfo.deviceUniqueIdentifier;
        // A country longer than 2 characters is treated as a name and replaced by its "code-name"
        // entry through CountryCode; a value of 2 characters or fewer, such as "CO", is sent
        // unchanged.
        StartCoroutine(IERegistroUsuario(userGame, passGame, usuario, nombre, apellido, pais.Length > 2 ? CountryCode(pais) : pais, sponsor, LoginUnity.idJuego.ToString(), imeiDEVICE, correo));
    }

    IEnumerator IERegistroUsuario(string userGame, string passGame, string usuario, string nombre, string apellido, string pais, string sponsor,
                                string idjuego, string imei, string correo)
    {
        // The loading panel stays up until the server answers, and is hidden before any reply is
        // handled.
        panelCargando.SetActive(true);

        int idiomaJuego;
        ManagerIdiomaScript _idioma = FindObjectOfType<ManagerIdiomaScript>();
        // The live language manager is preferred; without one, the "idioma" value saved in
        // PlayerPrefs is used.
        if (_idioma != null)
            idiomaJuego = _idioma.IDIOMAJUEGO;
        else
            idiomaJuego = PlayerPrefs.GetInt("idioma");
        string idioma;
        // Maps the game's language index to the code sent to the server: 0 to "es", 1 to "en", 2
        // to "pt", and any other value to "es".
        switch (idiomaJuego)
        {
            case 0:
                idioma = "es";
                break;
            case 1:
                idioma = "en";
                break;
            case 2:
                idioma = "pt";
                break;
            default:
                idioma = "es";
                break;
        }
        var logForm = new WWWForm();
        logForm.AddField("usuario", usuario);
        logForm.AddField("nombre", nombre.Trim());
        logForm.AddField("apellido", apellido.Trim());
        logForm.AddField("pais", pais.Trim());
        logForm.AddField("sponsor", sponsor);
        logForm.AddField("idjuego", idjuego);
        logForm.AddField("idcelular", imei);
        logForm.AddField("correo", correo.Trim());
        logForm.AddField("idioma", idioma.Trim());
        // Headers and body are taken from the form so that User-Agent can be replaced before the
        // request is built with the raw data.
        var headers = logForm.headers;
        var rawData = logForm.data;

        headers["User-Agent"] = userGame + ":" + passGame;


        var www = new WWW(URls.urlRegistroCliente, rawData, headers);
        yield return www;

        string respuesta = www.text.Trim();
        panelCargando.SetActive(false);
        if (string.IsNullOrEmpty(www.error))
        {
            // This reply is read as a bad sponsor code only when a sponsor was sent; without one,
            // it matches none of the branches below and nothing is shown.
            if (!string.IsNullOrEmpty(sponsor) && respuesta.Equals("Datos no validos 11"))
            {
                // Sponsor invalido
                Debug.LogError("Sponsor invalido");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "El Código es inválido", "O Código é inválido", "Invalid code"));
                yield break;
            }
            // Unlike the other branches this one has no yield break, but it reaches the end of the
            // coroutine anyway.
            if (respuesta.Equals("Error al insertar en download"))
            {
                Debug.LogError("No se han podido guardar los datos");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Uno o más campos invalidos", "Um ou mais campos inválidos", "Some fields are invalids"));
            }
            else if (respuesta.Equals("Datos no validos 1"))
            {
                Debug.LogError("Nombre Invalido");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Nombre inválido", "nome inválido", "Invalid name"));
                yield break;
            }
            else if (respuesta.Equals("Datos no validos 2"))
            {
                Debug.LogError("Apellido Invalido");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Apellido Invalido", "nome inválido", "Invalid Last Name"));
                yield break;
            }
            else if (respuesta.Equals("Datos no validos 3"))
            {
                Debug.LogError("Pais Invalido");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "País Invalido", "País inválido", "Invalid Country"));
                yield break;
            }
            else if (respuesta.Equals("Datos no validos 4"))
            {
                Debug.LogError("Usuario Invalido");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Nombre de usuario invalido", "Nombre de usuario invalido", "Invalid User Name"));
                yield break;
            }
            else if (respuesta.Equals("Datos no validos 5"))
            {
                Debug.LogError("Correo Invalido");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Correo electronico invalido", "E-mail inválido", "Invalid E-mail"));
                yield break;
            }
            else if (respuesta.Equals("Datos no validos 6"))
            {
                Debug.LogError("Confirmacion de correo Invalido");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Confirmacion de correo Invalido", "-Mail de confirmação inválido", "Invalid E-mail Confirmation"));
                yield break;
            }
            else if (respuesta.Equals("Datos no validos 7"))
            {
                Debug.LogError("Contraseña Invalida");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Contraseña Invalida", "Password substituições", "Invalid Password"));
                yield break;
            }
            else if (respuesta.Equals("Datos no validos 9"))
            {
                Debug.LogError("Key Invalido");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "El voucher no es valido.", "O voucher não é válido.", "Invalid voucher"));
                yield break;
            }
            else if (respuesta.Equals("El valor del epin no concuerda con el precio del juego"))
            {
                Debug.LogError("El valor del epin no concuerda con el precio del juego");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "El valor del voucher no concuerda con el precio del juego", "O valor do vale não corresponde ao preço do jogo", "The voucher value does not match with the game price"));
                yield break;
            }
            else if (respuesta.Equals("El pin o el key no concuerdan"))
            {
                Debug.LogError("El pin o el key no concuerdan");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "El voucher no es valido.", "O voucher não é válido.", "Invalid voucher."));
                yield break;
            }
            else if (respuesta.Equals("Error al guardar"))
            {
                // Logged only, with no alert shown to the player.
                Debug.LogError("Error al guardar");
                yield break;
            }
            else if (respuesta.Equals("para poder registrarse debe digitar un pin y un key de juegos"))
            {
                Debug.LogError("Para registrarse debe digitar un pin y un key de juegos");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Para registrarse debe digitar un voucher de juegos", "Para se inscrever é necessário digitar um voucher Jogos", "In order to register, you must type a game voucher"));
                yield break;
            }
            else if (respuesta.Equals("El usuario o el correo que digito ya existen"))
            {
                Debug.LogError("El usuario o el correo ya existen");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Oops, parece que ya tienes una cuenta registrada con este email, " + correo, "Opa, parece que você já tem uma conta registada com este e-mail, " + correo, "Oops, It looks like you already have an account registered with this e-mail, " + correo));

                // The email panel opens again so the player can enter another address; CheckEmail
                // closes it when an accepted address starts a new registration.
                if (panelCorreo != null)
                {
                    panelCorreo.SetActive(true);
                }
                yield break;
            }
            else if (respuesta.Equals("los correos ingresadas no concuerdan"))
            {
                Debug.LogError("Los correos ingresadas no concuerdan");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Las direcciones de correo ingresadas no concuerdan", "Endereços informados não correspondem", "E-mails do not match"));
                yield break;
            }
            else if (respuesta.Equals("las claves ingresadas no concuerdan"))
            {
                Debug.LogError("Las claves ingresadas no concuerdan");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Las contraseñas ingresadas no concuerdan", "Senhas digitadas não correspondem", "Passwords do not match"));
                yield break;
            }
            else if (respuesta.Equals("la clave debe contener al menos  6  caracteres un numero ,un punto y una mayuscula"))
            {
                Debug.LogError("La clave debe contener al menos 6 caracteres un numero ,un punto y una mayuscula");
                IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "La contraseña debe contener al menos 6 caracteres, un número, un punto y una mayúscula", "A senha deve conter pelo menos 6 caracteres, um número, um ponto e uma de capital", "The password must contain at least 6 characters, a number, a dot and a capital"));
                yield break;
            }
            else if (respuesta.Equals("Datos insertados exitosamente"))
            {
                Debug.Log("Registro existoso");

                // Success saves the username and a fixed value under the guest keys that
                // IECheckExistingUser reads, then continues the login through LoginUnity with the
                // current role.
                PlayerPrefs.SetString("invitado", usuario);
                PlayerPrefs.SetString("contraseñaInv", "1234");
                LoginUnity _lgun = FindObjectOfType<LoginUnity>();
                if(_lgun != null)
                {
                    LoginUnity.usuario = usuario;
                    LoginUnity.contraseña = "1234";
                    _lgun.RolUsuario(LoginUnity.rolUsuario);
                    panelSponsor.SetActive(false);
                }
                yield break;
            }
            else if (respuesta.Equals("ya se encuentra registrado el idjuego y el idcelular"))
            {
                // The reply that the game and device are already registered is handled exactly
                // like a successful registration.
                Debug.LogWarning("Ya se encuantra registrado. pero registro exitoso");

                PlayerPrefs.SetString("invitado", usuario);
                PlayerPrefs.SetString("contraseñaInv", "1234");

                // METODO PARA INICIAR SESION
                LoginUnity _lgun = FindObjectOfType<LoginUnity>();
                if (_lgun != null)
                {
                    LoginUnity.usuario = usuario;
                    LoginUnity.contraseña = "1234";
                    _lgun.RolUsuario(LoginUnity.rolUsuario);
                    panelSponsor.SetActive(false);
                }
                yield break;
            }
        }
        else
        {
            Debug.LogError("Ha ocurrido un error durante la conexion al servidor");
            IOSNative.instance.ActivarAlertIOS(HS.HSClass.cambiarIdioma(string.Empty, "Imposible conectarse al servidor", "Não é possível conectar ao servidor", "Unable to connect to the server"));
        }
    }

    public void CheckExistingUser(string usuario)
    {
        imeiDEVICE = "ANDROID_" + SystemInfo.deviceUniqueIdentifier;
        StartCoroutine(IECheckExistingUser(usuario, userGame, passGame, LoginUnity.idJuego.ToString(), imeiDEVICE));
    }

    IEnumerator IECheckExistingUser(string id, string userGame, string passGame, string idjuego, string _imei)
    {
        var logForm = new WWWForm();
        logForm.AddField("id", id);
        logForm.AddField("idjuego", idjuego);
        logForm.AddField("imei", _imei);
        var headers = logForm.headers;
        var rawData = logForm.data;

        headers["User-Agent"] = userGame + ":" + passGame;

        var www = new WWW(URls.urlCheckUser, rawData, headers);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            string respuesta = www.text.Trim();

            // TryParse writes straight into LoginUnity.idUsuario and leaves 0 for non-numeric
            // replies, so "noexiste" lands in the else-if branch below.
            int.TryParse(respuesta, out LoginUnity.idUsuario);
            if (LoginUnity.idUsuario > 0)
            {
                // Guest credentials are written only when both keys are empty, so credentials
                // already saved by a registration are kept.
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("invitado")) && string.IsNullOrEmpty(PlayerPrefs.GetString("contraseñaInv")))
                {
                    PlayerPrefs.SetString("invitado", id);
                    PlayerPrefs.SetString("contraseñaInv", "1234");
                }
                // Without a saved role this starts the role flow; with one, Start has already
                // logged in automatically.
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("rol")))
                {
                    LoginUnity _lgun = FindObjectOfType<LoginUnity>();
                    if (_lgun != null)
                    {
                        _lgun.RolUsuario(LoginUnity.rolUsuario);
                    }
                }
            }
            else if (respuesta.Equals("noexiste"))
            {
                // A sponsor code already known to UIHandler lets registration start directly;
                // otherwise the sponsor panel asks for one.
                if (!string.IsNullOrEmpty(UIHandler.codesponsor))
                {
                    RegistrarUsuario();
                }
                else
                {
                    panelSponsor.SetActive(true);
                }
            }
        }
        else
        {
            Debug.LogError(www.error);
        }
    }

    public void Salir()
    {
        Application.Quit();
    }

    public void TermsAndConditions()
    {
        // Language index 2 opens one terms document; every other value opens the other.
        string url = (PlayerPrefs.GetInt("idioma") == 2) ? "https://docs.example/doc/terms.pdf" : "https://docs.example/doc/Terminos_y_Condiciones.pdf";

        Application.OpenURL(url);
    }

    public void ChangeToggleValue(Toggle toggleTerms)
    {
        // termsOk follows the toggle state.
        termsOk = toggleTerms.isOn;
    }

    private string CountryCode(string country)
    {
        // Looks up the name in _pais and returns the entry one index lower in codigoPaises,
        // because of the placeholder: "D" at _pais[2] gives codigoPaises[1], "C-D".
        for (int i = 0; i < _pais.Length; i++)
        {
            if (_pais[i].Equals(country))
            {
                return codigoPaises[i - 1];
            }
        }
        // A name that is not in the list is sent as the literal "Colombia".
        return "Colombia";
    }

    public void SetEmptyEmail(InputField input)
    {
        // An empty or invalid address clears correo, so CheckMatchEmails then fails for any
        // non-empty confirmation.
        correo = (string.IsNullOrEmpty(input.text) || !HS.HSClass.EsEmailValido(input.text)) ? string.Empty : input.text;
    }
}
