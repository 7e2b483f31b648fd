/*
 * Runs the shop. Merlines are redeemed for coins at ten coins each, and coins buy one of three
 * helps at the prices in Precios. Both paths change the user's numbers in DatosScripts, send them
 * through DatosScripts.instance, play sound 1 on success or sound 2 on failure, and show a toast.
 * Afterwards the home data is refreshed where a HomeScripts is present.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TiendaScripts : MonoBehaviour
{
    public InputField txt_box_canjear;
  
    DatosScripts DS;
    HomeScripts hs;
    SonidosyCamaraScripst SC;
    GameManager GM;
    public List<int> Precios = new List<int>();
    public List<Text> TextoPrecio = new List<Text>();
    // Use this for initialization
    void Awake()
    {

    }
    void Start()
    {
        GM = FindObjectOfType<GameManager>();
        DS = FindObjectOfType<DatosScripts>();
        hs = FindObjectOfType<HomeScripts>();
        SC = FindObjectOfType<SonidosyCamaraScripst>();
        // Indexes 0 to 2 are used, so Precios and TextoPrecio both need three entries once any
        // label is present.
        if (TextoPrecio.Count > 0)
        {
            TextoPrecio[0].text = "$ "+Precios[0].ToString();
            TextoPrecio[1].text = "$ "+Precios[1].ToString();
            TextoPrecio[2].text = "$ "+Precios[2].ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void CanjearMerlines()
    {
        if (DS != null)
        {
            // Only whole numbers go on; empty or other text is ignored.
            if (int.TryParse(txt_box_canjear.text, out int cantidad))
            {
                // An amount above the balance goes to the else branch, which says so.
                if (cantidad > 0 && DS.DatosUsuarioNumericos.CantidadMerlines >= cantidad)
                {
                    if (cantidad <= DS.DatosUsuarioNumericos.CantidadMerlines)
                    {
                        DS.DatosUsuarioNumericos.CantidadMerlines -= cantidad;
                        // Each Merlin converts into ten coins; redeeming 5 removes 5 Merlines and
                        // adds 50 coins.
                        DS.DatosUsuarioNumericos.CantidadMonedas += cantidad * 10;
                        DatosScripts.instance.FuncionEnviarDadosUsuario();
                        // The new Merlin balance is sent on its own after the full user data.
                        DatosScripts.instance.FuncionEnviarMerlines(DS.DatosUsuarioNumericos.CantidadMerlines);
                        if (hs != null)
                        {
                            hs.funciondatosprincipales();
                        }
                        IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("", "Canjeo Exitoso", "", "Successful redemption"));
                        if (SC != null)
                        {
                            SC.FuncionTocarSonido(1);
                        }
                    }


                }
                else
                {
                    // Both checks below can fire together: with a balance of 0 and an input of 3,
                    // the user sees the no-Merlines toast and then the not-enough toast. An input
                    // of zero or less with a positive balance shows neither.
                    if (DS.DatosUsuarioNumericos.CantidadMerlines <= 0)
                    {
                        if (SC != null)
                        {
                            SC.FuncionTocarSonido(2);
                            print("sonido 2");
                        }

                        IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("", "No tienes Merlines.", "", "You do not have the Merlins enough."));
                    }
                    if (DS.DatosUsuarioNumericos.CantidadMerlines < cantidad)
                    {
                        if (SC != null)
                        {
                            SC.FuncionTocarSonido(2);
                        }

                        IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("", "No tienes los suficientes Merlines.", "", "You do not have enough Merlines."));
                    }
                }
            }
        }
    }

    public void ComprarAsset(int ID_Asset)
    {
        if (DS != null)
        {
            // Precios is indexed directly by ID_Asset, so the ID must be a valid index. The price
            // is taken off before the help is granted.
            if (DS.DatosUsuarioNumericos.CantidadMonedas >= Precios[ID_Asset])
            {
                DS.DatosUsuarioNumericos.CantidadMonedas -= Precios[ID_Asset];
                // ID 0 grants a time help, 1 a change help and 2 an elimination help; any other
                // valid ID is charged and grants nothing.
                if (ID_Asset == 0)
                {
                    DS.DatosUsuarioNumericos.CantidadAyudaTiempo++;
                }else    if (ID_Asset == 1)
                {
                    DS.DatosUsuarioNumericos.CantidadAyudaCambio++;
                }else    if (ID_Asset == 2)
                {
                    DS.DatosUsuarioNumericos.CantidadAyudadElimina++;
                }

                if (SC != null)
                {
                    SC.FuncionTocarSonido(1);
                }
                DatosScripts.instance.FuncionEnviarDadosUsuario();
                IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("", "Compra Exitosa", "", "Successful purchase"));
            }
            else  if (DS.DatosUsuarioNumericos.CantidadMerlines <= 0)
            {
                if (SC != null)
                {
                    SC.FuncionTocarSonido(2);
                }
                IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("", "No tiene las suficientes monedas.", "", "You do not have enough coins."));
            }
            else
            {
                if (SC != null)
                {
                    SC.FuncionTocarSonido(2);
                }
                IOSNative.instance.ActivarToasIOS(HS.HSClass.cambiarIdioma("", "No tiene las suficientes monedas.\nPuedes canjear tu merlines por monedas.", "", "You do not have enough coins. You can redeem your merlines currency."));

            }

            // Both refreshes run whether the purchase succeeded or failed.
            if (hs != null)
            {
                hs.funciondatosprincipales();
            }
            if (GM!=null)
            {
                GM.funcionasignardatos();
            }
         
        }
    }
}
