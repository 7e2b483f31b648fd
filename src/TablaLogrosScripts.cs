/*
 * Sets whether each of fifteen achievements is unlocked, based on the user's question count in
 * each category. The five categories each map to three achievement slots in a row, with thresholds
 * of 10, 80 and 150. For each slot the code sets the flag and then asks that achievement to
 * refresh itself. Logros must therefore hold at least fifteen entries in this order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Messaging;
using Firebase.Invites;
public class TablaLogrosScripts : MonoBehaviour
{
    DatosScripts DS;
    public List<LogroScript> Logros = new List<LogroScript>();
    public GameObject botonreclamar;
    public  int ID_Logro;
    // Use this for initialization
    void Start()
    {
       
        DS = FindObjectOfType<DatosScripts>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// For example, a leadership count of 85 sets slots 9 and 10 to true and slot 11 to false.
    /// </summary>
    public void FuncionAvilitarLogros()
    {
        if (DS != null)
        {
            verificarlogroscantidades(0,DS.DatosUsuarioNumericos.CantidadPreguntasAdquisicionClientes, 10);
            verificarlogroscantidades(1,DS.DatosUsuarioNumericos.CantidadPreguntasAdquisicionClientes, 80);
            verificarlogroscantidades(2,DS.DatosUsuarioNumericos.CantidadPreguntasAdquisicionClientes, 150);

            verificarlogroscantidades(3,DS.DatosUsuarioNumericos.CantidadPreguntasCrecimientoPersonal, 10);
            verificarlogroscantidades(4,DS.DatosUsuarioNumericos.CantidadPreguntasCrecimientoPersonal, 80);
            verificarlogroscantidades(5,DS.DatosUsuarioNumericos.CantidadPreguntasCrecimientoPersonal, 150);

            verificarlogroscantidades(6,DS.DatosUsuarioNumericos.CantidadPreguntaTrabajoEquipo, 10);
            verificarlogroscantidades(7,DS.DatosUsuarioNumericos.CantidadPreguntaTrabajoEquipo, 80);
            verificarlogroscantidades(8,DS.DatosUsuarioNumericos.CantidadPreguntaTrabajoEquipo, 150);

            verificarlogroscantidades(9,DS.DatosUsuarioNumericos.CantidadPreguntasLiderazgo, 10);
            verificarlogroscantidades(10,DS.DatosUsuarioNumericos.CantidadPreguntasLiderazgo, 80);
            verificarlogroscantidades(11,DS.DatosUsuarioNumericos.CantidadPreguntasLiderazgo, 150);

            verificarlogroscantidades(12,DS.DatosUsuarioNumericos.CantidadPreguntasReclutamiento, 10);
            verificarlogroscantidades(13,DS.DatosUsuarioNumericos.CantidadPreguntasReclutamiento, 80);
            verificarlogroscantidades(14,DS.DatosUsuarioNumericos.CantidadPreguntasReclutamiento, 150);
        }

    }
    void verificarlogroscantidades(int IDLogro,float cantidad_pregunta,float Evaluador)
    {
        if (DS!=null)
        {

            // If the stored achievement text array is empty, it is created with one slot for each
            // entry in Logros.
            if (DS.DatosUsuatioTextuales.datosLogros.Length == 0)
            {
                DS.DatosUsuatioTextuales.datosLogros = new string[Logros.Count];
            }
               
       
            // The flag is recalculated on every call, so an achievement is switched back off if
            // its count falls below the threshold.
            if (cantidad_pregunta >= Evaluador)
            {
                Logros[IDLogro].EstadoLogro = true;
            }
            else
            {
               
                Logros[IDLogro].EstadoLogro = false;
            }

            // Called only after the flag has been set, so the achievement sees its new state.
            Logros[IDLogro].FuncionVerificacionLogro();
        }
    }
}
