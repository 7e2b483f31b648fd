/*
 * Serializable data holders for a player's profile, numeric stats and achievements, with no
 * behaviour of their own. DatosTextuales keeps identity and rank, DatosNumericos keeps counters
 * and percentages, and DatosLogros names one achievement by ID.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable()]
public class DatosTextuales{
	public int Semana;
	public TipoAsociado TipoUsuario;
	public int ID_Usuario;
	public string NombreUsuario;
	public TipoRango RangoUsuario;
	public string Ruta_Imagen_Perfil;
	public string PremioLogros;

	/// <summary>
	/// Achievement data as strings; the array is null until something assigns it.
	/// </summary>
	public string[] datosLogros;

	public enum TipoAsociado{
		miembro,
		cliente
	};

	/// <summary>
	/// The underlying values run from Novato = 0 to Diamante = 4, so numeric comparisons follow
	/// this order.
	/// </summary>
	public enum TipoRango{
		Novato,
		Bronce,
		Plata,
		Oro,
		Diamante
	};
}

[Serializable()]
public class DatosNumericos{
	/// <summary>
	/// Every field is a float, even those that hold counts.
	/// </summary>
	public float CantidadPuntosDiamante;
	public float CantidadClientes;
	

	public float CantidadCrecimientoPersonal;
	public float CantidadCarisma;

	public float CantidadPreguntasBien;
	public float CantidadPreguntasMal;


	//PreguntasLineales
	public float CantidadPreguntasCrecimientoPersonal;
	public float CantidadPreguntasAdquisicionClientes;
	public float CantidadPreguntasLiderazgo;
	public float CantidadPreguntasReclutamiento;
	public float CantidadPreguntaTrabajoEquipo;

	public float CantidadTotalCrecimientoPersonal;
	public float CantidadTotalAdquisicionClientes;
	public float CantidadTotalLiderazgo;
	public float CantidadTotalReclutamiento;
	public float CantidadTotalTrabajoEquipo;

	public float PorcentajeCrecimientoPersonal;
	public float PorcentajeAdquisiciondeClientes;
	public float PorcentajeLiderazgo;
	public float PorcentajeReclutamiento;
	public float PorcentajeTrabajoenEquipo;

	public float CantidadMonedas;
	public float CantidadMerlines;

	public float CantidaddeLogros;
	public float CantidadAyudaTiempo;
	public float CantidadAyudaCambio;
	public float CantidadAyudadElimina;

	/// <summary>
	/// Counts for the current week and the previous week.
	/// </summary>
	public float CantidadPreguntasSemanaActual;
	public float CantidadPreguntasSemanaPasa;	
}

[Serializable()]
public class DatosLogros{
	public string Nombre;
	/// <summary>
	/// Numeric achievement ID, stored next to its display name.
	/// </summary>
	public int ID_Logro;
}
