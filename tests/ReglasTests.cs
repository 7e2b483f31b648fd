/*
 * Checks game rules away from play: HSClass's language choice and its password and email
 * validators run on their own, while the percentage, pool and answer-consistency tests build a
 * Partida and, where needed, load scene 2 so QuizScript fills its lists.
 */
using System.Linq;
using HS;
using UnityEngine;
using Xunit;

public class ReglasTests
{
    [Fact]
    public void ElIdiomaDelJuegoEligeElTextoYVuelveAlDadoSiEstaVacio()
    {
        Motor.Reiniciar();
        // With no language saved, the first text is returned; language 2 gives the third.
        Assert.Equal("Hola", HSClass.cambiarIdioma("x", "Hola", "Olá", "Hello"));
        PlayerPrefs.SetInt("idioma", 2);
        Assert.Equal("Hello", HSClass.cambiarIdioma("x", "Hola", "Olá", "Hello"));
        PlayerPrefs.SetInt("idioma", 1);
        // When the chosen language's text is empty, the current text given first is kept.
        Assert.Equal("previo", HSClass.cambiarIdioma("previo", "Hola", "", "Hello"));
        Assert.Equal("Olá", HSClass.cambiarIdiomaViaVariable(1, "x", new[] { "Hola", "Olá", "Hello" }));
    }

    [Fact]
    public void LaContraseñaPideSeisCaracteresUnNumeroUnPuntoYUnaMayuscula()
    {
        Assert.True(HSClass.EsTextoValido("Clave.1"));
        // "Cl.1a" fails for length alone. The next three each lack one of: a digit, a dot, an
        // uppercase letter.
        Assert.False(HSClass.EsTextoValido("Cl.1a"));
        Assert.False(HSClass.EsTextoValido("Clave.a"));
        Assert.False(HSClass.EsTextoValido("Clave11"));
        Assert.False(HSClass.EsTextoValido("clave.1"));
    }

    [Fact]
    public void ElCorreoNecesitaUsuarioArrobaYDominio()
    {
        Assert.True(HSClass.EsEmailValido("ana@correo.co"));
        // These fail for a missing @, a missing domain dot and a space in the user part.
        Assert.False(HSClass.EsEmailValido("ana.correo.co"));
        Assert.False(HSClass.EsEmailValido("ana@correo"));
        Assert.False(HSClass.EsEmailValido("a na@correo.co"));
    }

    [Fact]
    public void ElPorcentajeEsLasCorrectasSobreElTotalPorCien()
    {
        using (new Partida())
        {
            // 10 correct out of 40 gives 10 × 100 / 40 = 25.
            Assert.Equal(25f, DatosScripts.instance.FuncionCalculoPorcentajeCategoria(40, 10));
        }
    }

    [Fact]
    public void QuizScriptLlenaLosPoolsAlIniciarYLosRellenaCuandoSeVacian()
    {
        using (new Partida())
        {
            Partida.C("escena 2");
            QuizScript quiz = Object.FindObjectOfType<QuizScript>();
            // Loading the scene fills both static pools with 103 and 53 questions, each covering
            // categories 1 to 5.
            Assert.Equal(103, QuizScript.StaticPreguntaMultiple.Count);
            Assert.Equal(53, QuizScript.StaticPreguntaFoV.Count);
            for (int categoria = 1; categoria <= 5; categoria++)
            {
                Assert.Contains(QuizScript.StaticPreguntaMultiple, p => p.categoria == categoria);
                Assert.Contains(QuizScript.StaticPreguntaFoV, p => p.categoria == categoria);
            }

            // funcionclonarlista_01 refills only an empty pool: after one removal the count stays
            // at 102, and after clearing it returns to 103.
            QuizScript.StaticPreguntaMultiple.RemoveAt(0);
            quiz.funcionclonarlista_01();
            Assert.Equal(102, QuizScript.StaticPreguntaMultiple.Count);
            QuizScript.StaticPreguntaMultiple.Clear();
            quiz.funcionclonarlista_01();
            Assert.Equal(103, QuizScript.StaticPreguntaMultiple.Count);
        }
    }

    static string[] Opciones(QuizListScript p) { return new[] { p.respuesta1, p.respuesta2, p.respuesta3, p.respuesta4 }; }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void CadaRespuestaCorrectaEsUnaDeSusOpciones(int idioma)
    {
        using (new Partida())
        {
            PlayerPrefs.SetInt("idioma", idioma);
            Partida.C("escena 2");
            QuizScript quiz = Object.FindObjectOfType<QuizScript>();
            Assert.Empty(quiz.quizListScript.Where(p => !Opciones(p).Contains(p.RespuestaCorrecta)).Select(p => p.Pregunta));
            // No question shows the options of another one.
            Assert.Empty(quiz.quizListScript.Where(p => quiz.quizListScript.Any(q => q.Pregunta != p.Pregunta && Opciones(q).Intersect(Opciones(p)).Count() > 2)).Select(p => p.Pregunta));
            // Each true/false answer must be exactly its true text or its false text.
            Assert.Empty(quiz.quizListBool.Where(p => p.RespuestaCorrecta != p.verdadero && p.RespuestaCorrecta != p.falso).Select(p => p.Pregunta));
        }
    }
}
