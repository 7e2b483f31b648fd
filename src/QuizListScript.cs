/// <summary>
/// A multiple-choice question.
/// </summary>
[System.Serializable]
public class QuizListScript
{
    public string Pregunta;
    public string respuesta1, respuesta2, respuesta3, respuesta4;
    public string RespuestaCorrecta;
    public int categoria;
    public int dificultad;
    public string InformacionPregunta;

    /// <summary>
    /// Arguments follow the field order: question, four options, correct answer, category,
    /// difficulty, explanation.
    /// </summary>
    public QuizListScript(string pregunta, string r1, string r2, string r3, string r4, string correcta, int categoria, int dificultad, string informacion)
    {
        Pregunta = pregunta;
        respuesta1 = r1;
        respuesta2 = r2;
        respuesta3 = r3;
        respuesta4 = r4;
        RespuestaCorrecta = correcta;
        this.categoria = categoria;
        this.dificultad = dificultad;
        InformacionPregunta = informacion;
    }
}

/// <summary>
/// A true or false question.
/// </summary>
[System.Serializable]
public class QuizListFalsoVerdadero
{
    public string Pregunta;
    public string verdadero, falso;
    public string RespuestaCorrecta;
    public int categoria;
    public int dificultad;
    public string InformacionPregunta;

    /// <summary>
    /// The true and false texts come before the correct answer, as in the fields.
    /// </summary>
    public QuizListFalsoVerdadero(string pregunta, string verdadero, string falso, string correcta, int categoria, int dificultad, string informacion)
    {
        Pregunta = pregunta;
        this.verdadero = verdadero;
        this.falso = falso;
        RespuestaCorrecta = correcta;
        this.categoria = categoria;
        this.dificultad = dificultad;
        InformacionPregunta = informacion;
    }
}

[System.Serializable]
public class QuizListSorteo
{
}
