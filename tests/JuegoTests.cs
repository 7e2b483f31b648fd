/*
 * Drives the game scene end to end through Partida: each test builds a fresh Partida, signs in and
 * enters scene 2 with EntrarJuego, then fires commands with C, advances time with Esperar and
 * checks labels, visibility, console lines and the numeric user data. Randomness is pinned in one
 * of two ways: Girar seeds the engine Random with a seed chosen by the marker it lands on, and
 * Sembrar searches for a seed whose System.Random draws meet a condition. The helpers Categoria
 * and Boton read the shown question's category and find an answer button, so a test can answer
 * right or wrong without knowing the question. The tests share static pools and saved data that
 * Partida resets, so they depend on parallel runs being disabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Partida;

public class JuegoTests
{
    // Seeds of the physical wheel's speed, by the marker it stops at.
    const int Bomba = 0, AdquisicionClientes = 1;
    /// <summary>
    /// Indexed by the wheel's result: marker 1 must show Tarjetas[1], sprite Ruleta-6 must show
    /// Tarjetas[6], the bomb seed gives Tarjetas[3] and sprite 4 gives Tarjetas[4].
    /// </summary>
    static readonly string[] Tarjetas = { "Reclutamiento", "Adquisición de Clientes", "Liderazgo", "Pérdida Explosiva", "Bono Diamante", "Construcción de Equipo", "Crecimiento Personal" };

    /// <summary>
    /// Presses the physical wheel once and waits 9 seconds, which the first test shows is long
    /// enough for the wheel to stop and name its card. It presses only once because a second press
    /// while spinning lowers the speed.
    /// </summary>
    static void Girar(int semilla)
    {
        UnityEngine.Random.InitState(semilla);
        C("llamar GameManager btn_ruleta");
        Esperar(9);
    }

    /// <summary>
    /// Finds the shown question text in both the multiple-choice and the true/false lists. Single
    /// throws when the text matches no entry or several entries across both lists, so every use
    /// also checks that the text is unique.
    /// </summary>
    static int Categoria(GameManager gm)
    {
        QuizScript quiz = gm.quizScript;
        return quiz.quizListScript.Where(p => p.Pregunta == gm.pregunta).Select(p => p.categoria)
            .Concat(quiz.quizListBool.Where(p => p.Pregunta == gm.pregunta).Select(p => p.categoria)).Single();
    }

    /// <summary>
    /// Scans the four answer slots and returns the name of the first one that is visible, not
    /// empty, and matches gm.rCorrecta exactly when correcta is true. For example, with texts "A"
    /// and "B" and rCorrecta "B", asking for a wrong answer gives Texto-Respuesta-0. It returns
    /// null when no slot qualifies.
    /// </summary>
    static string Boton(GameManager gm, bool correcta)
    {
        for (int i = 0; i < 4; i++)
        {
            string texto = Texto("Texto-Respuesta-" + i);
            if (Visible("Boton-Respuesta-" + i) && texto != "" && (texto == gm.rCorrecta) == correcta) return "Texto-Respuesta-" + i;
        }
        return null;
    }

    [Fact]
    public void LaRuletaFisicaParaEnElMarcadorMasCercanoYTraeUnaPreguntaDeSuCategoria()
    {
        using (Partida partida = new Partida())
        {
            GameManager gm = partida.EntrarJuego();
            UnityEngine.Random.InitState(AdquisicionClientes);
            // A second press while the wheel spins lowers Numero_Velocidad_Rotacion by exactly
            // one, so the speed is read between the two presses.
            C("llamar GameManager btn_ruleta");
            int velocidad = gm.Numeros.Numero_Velocidad_Rotacion;
            C("llamar GameManager btn_ruleta");
            Assert.Equal(velocidad - 1, gm.Numeros.Numero_Velocidad_Rotacion);
            Esperar(9);

            // The y distance from each marker to the evaluation point; the index the game picks
            // must hold the smallest distance, even if other markers tie with it.
            float[] distancias = gm.Pos_Ruleta.Select(m => Mathf.Abs(m.position.y - gm.Pos_Evaluacion.position.y)).ToArray();
            int marcador = gm.Numeros.Numero_posMinima;
            Assert.Equal(distancias.Min(), distancias[marcador]);
            // With this seed the nearest marker is 1, and its name is shown as both the card and
            // the category label.
            Assert.Equal(1, marcador);
            Assert.Equal(Tarjetas[1], Texto("lbl_nombre_tarjeta"));
            Assert.Equal(Tarjetas[1], Texto("lbl_categoria_pregunta"));
            Assert.NotNull(Motor.Buscar("Efecto-1(Clone)"));
            Assert.True(Dijo("Sonido: Sonido-Estrellas"));
            // Stopping the wheel saves ana's data on the server, and the saved data includes the
            // coin count.
            Assert.Contains("<CantidadMonedas>", partida.Ana.Datos);

            Esperar(2);
            Assert.True(Visible("Panel-Intermedio"));
            // Marker 1 leads to a question of category 5, and its first answer is shown in slot 0.
            Assert.Equal(5, Categoria(gm));
            Assert.Equal(gm.pregunta, Texto("lbl_pregunta"));
            Assert.Equal(gm.r1, Texto("Texto-Respuesta-0"));
            Assert.NotEqual("", Texto("lbl_contenido_tarjeta"));
            // The drawn question must no longer be in either static pool.
            Assert.DoesNotContain(QuizScript.StaticPreguntaMultiple, p => p.Pregunta == gm.pregunta);
            Assert.DoesNotContain(QuizScript.StaticPreguntaFoV, p => p.Pregunta == gm.pregunta);

            // While a question is pending, the wheel button does not start a spin; after the bomb,
            // in a later test, it does.
            C("llamar GameManager btn_ruleta");
            Assert.Equal(0, gm.Numeros.Numero_Velocidad_Rotacion);
        }
    }

    [Fact]
    public void LaRuletaDeSpritesSuenaYMuestraElResultadoAlRato()
    {
        using (Partida partida = new Partida())
        {
            GameManager gm = partida.EntrarJuego();
            // Seeds the engine so that the sprite wheel's draw from 0 to 6 gives 6.
            Sembrar(r => r.Next(0, 7) == 6);
            C("llamar GameManager btn_new_ruleta");
            Assert.True(Dijo("Sonido: Sonido-Ruleta"));
            // The sprite stays unset at 2.4 seconds and shows the result by 2.5 seconds.
            Esperar(2.4f);
            Assert.Null(gm.NewRuleta.sprite);
            Esperar(0.1f);
            Assert.Equal("Ruleta-6", gm.NewRuleta.sprite.name);
            Assert.Equal(Tarjetas[6], Texto("lbl_nombre_tarjeta"));
            Esperar(2);
            Assert.True(Visible("Panel-Intermedio"));
            // Sprite 6 leads to a question of category 1.
            Assert.Equal(1, Categoria(gm));
        }
    }

    [Fact]
    public void UnaCategoriaAgotadaEnElPoolSeRellenaAntesDeSortearSuPregunta()
    {
        using (Partida partida = new Partida())
        {
            GameManager gm = partida.EntrarJuego();
            // Empties category 1 in the true/false pool. The seed then draws card 6 and question
            // type 2, so the pool must be refilled before a question can be drawn.
            QuizScript.StaticPreguntaFoV.RemoveAll(p => p.categoria == 1);
            Sembrar(r => r.Next(0, 7) == 6 && r.Next(1, 3) == 2);
            C("llamar GameManager btn_new_ruleta");
            Esperar(5);
            Assert.True(Visible("Panel-Intermedio"));
            // MoF_V 2 is the true/false case, which shows only the first two answer buttons.
            Assert.Equal(2, gm.MoF_V);
            Assert.Equal(1, Categoria(gm));
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            Assert.Equal(gm.pregunta, Texto("lbl_pregunta"));
            Assert.True(Visible("Boton-Respuesta-0") && Visible("Boton-Respuesta-1"));
            Assert.False(Visible("Boton-Respuesta-2") || Visible("Boton-Respuesta-3"));

            // The same check for the multiple-choice pool: the type draw gives 1, and
            // Asignar_Pregunta 1 must refill category 1 and pick from it without logging an
            // exception.
            QuizScript.StaticPreguntaMultiple.RemoveAll(p => p.categoria == 1);
            Sembrar(r => r.Next(1, 3) == 1);
            C("llamar GameManager Asignar_Pregunta 1");
            Assert.Contains(gm.quizScript.quizListScript, p => p.Pregunta == gm.pregunta && p.categoria == 1);
            Assert.DoesNotContain(Consola.Historial, l => l.StartsWith("Excepción"));
        }
    }

    [Fact]
    public void LosBotonesDePanelesAbrenLaPreguntaConSuRelojYLaInformacion()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarJuego();
            Girar(AdquisicionClientes);
            Esperar(2);
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            Assert.False(Visible("Panel-Intermedio"));
            Assert.True(Visible("Panel-Pregunta"));
            Esperar(1);
            // The clock starts at 30, so one second after the question opens it shows 29''.
            Assert.Equal("29''", Texto("Texto-Tiempo"));

            // From the question panel the information panel opens, and closing it hides both
            // panels.
            C("llamar GameManager FuncionBotonesPaneles pregunta");
            Assert.True(Visible("Panel-Informacion"));
            C("llamar GameManager FuncionBotonesPaneles informacion");
            Assert.False(Visible("Panel-Informacion") || Visible("Panel-Pregunta"));
        }
    }

    [Fact]
    public void ResponderBienSumaDiamanteYCategoriaYResponderMalQuitaUnaVida()
    {
        using (Partida partida = new Partida())
        {
            GameManager gm = partida.EntrarJuego();
            Girar(AdquisicionClientes);
            Esperar(2);
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            C("llamar GameManager Respuesta " + Boton(gm, true));
            Assert.Equal("¡Correcto!", Texto("lbl_titulo_tarjeta"));
            Assert.True(Visible("Panel-Informacion"));
            Assert.True(Dijo("Sonido: Sonido-Correcto"));
            Assert.Equal(1, Datos.CantidadPuntosDiamante);
            Assert.Equal(1, Datos.CantidadPreguntasBien);
            Assert.Equal(1, Datos.CantidadPreguntasAdquisicionClientes);
            // Counts category 5 across both lists. The percentage must be 1 correct × 100 / total,
            // to 3 decimals, the same rule ReglasTests checks with 10 of 40 giving 25.
            float total = gm.quizScript.quizListScript.Count(p => p.categoria == 5) + gm.quizScript.quizListBool.Count(p => p.categoria == 5);
            Assert.Equal(total, Datos.CantidadTotalAdquisicionClientes);
            Assert.Equal(100 / total, Datos.PorcentajeAdquisiciondeClientes, 3);

            C("llamar GameManager FuncionBotonesPaneles informacion");
            // The second round uses the sprite wheel with result 1. Waiting 4.5 seconds covers the
            // spin and the two seconds before the intermediate panel.
            Sembrar(r => r.Next(0, 7) == 1);
            C("llamar GameManager btn_new_ruleta");
            Esperar(4.5f);
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            C("llamar GameManager Respuesta " + Boton(gm, false));
            Assert.Equal("¡Incorrecto!", Texto("lbl_titulo_tarjeta"));
            Assert.Equal(1, Datos.CantidadPreguntasMal);
            // After the wrong answer the saved Vida value is 4.
            Assert.Equal(4, PlayerPrefs.GetInt("Vida"));
            Assert.True(Dijo("Vibración"));
            Assert.True(Dijo("Sonido: Sonido-Incorrecto"));
        }
    }

    [Fact]
    public void SinRespuestaElRelojBajaYAlLlegarACeroCuentaComoMala()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarJuego();
            Girar(AdquisicionClientes);
            Esperar(2);
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            Esperar(1);
            Assert.Equal("29''", Texto("Texto-Tiempo"));
            // The time bar scales with the seconds left: 29 of 30 after one second.
            Assert.Equal(29f / 30, Objeto<Transform>("Barra-Tiempo").localScale.x, 3);
            // A reset and a restart within the second leave a single countdown.
            C("llamar RelojPreguntaScript reinicioTiempo");
            C("llamar RelojPreguntaScript BotonInicioTiempo");
            Esperar(3);
            // Three more seconds give 27''. Two running countdowns would have taken it lower.
            Assert.Equal("27''", Texto("Texto-Tiempo"));
            // The remaining 27 seconds reach zero, and the timeout counts as a wrong answer.
            Esperar(27);
            Assert.Equal("Fin del Tiempo", Texto("lbl_titulo_tarjeta"));
            Assert.Equal(1, Datos.CantidadPreguntasMal);
            Assert.True(Dijo("Toast: Se Acabó el tiempo."));
        }
    }

    [Fact]
    public void ConTresDiamantesLlegaElBonoYSuPremio()
    {
        using (Partida partida = new Partida())
        {
            GameManager gm = partida.EntrarJuego();
            // Starting at 2 diamonds, one correct answer reaches 3, and closing the information
            // panel brings the Bono Diamante card.
            Datos.CantidadPuntosDiamante = 2;
            Girar(AdquisicionClientes);
            Esperar(2);
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            C("llamar GameManager Respuesta " + Boton(gm, true));
            Assert.Equal(3, Datos.CantidadPuntosDiamante);
            C("llamar GameManager FuncionBotonesPaneles informacion");
            Assert.Equal("Bono Diamante", Texto("lbl_nombre_tarjeta"));
            Esperar(2);
            Assert.True(Visible("Panel-Intermedio"));
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            // With the bonus, the intermediate button opens the prize choice instead of the
            // question.
            Assert.True(Visible("Panel-Eleccion"));
            Assert.False(Visible("Panel-Pregunta"));

            float monedas = Datos.CantidadMonedas;
            // Prize 1 pays 10 coins at once. Its 10 Crecimiento Personal points only arrive after
            // the correct answer, which also resets the diamonds to 0.
            C("llamar GameManager FuncionSeleccionPremio 1");
            Assert.Equal("10 puntos de Crecimiento Personal y 10 Monedas", Texto("lbl_titulo_premio"));
            Assert.Equal("Premio-1", gm.IconoPremio.sprite.name);
            Assert.Equal(monedas + 10, Datos.CantidadMonedas);
            // The question panel is activated by hand, because the prize choice does not open it.
            C("llamar Panel-Pregunta SetActive true");
            C("llamar GameManager Respuesta " + Boton(gm, true));
            Assert.Equal(10, Datos.CantidadCrecimientoPersonal);
            Assert.Equal(0, Datos.CantidadPuntosDiamante);
            C("llamar GameManager FuncionBotonesPaneles informacion");
            Assert.True(Visible("Panel-Premio"));
            C("llamar GameManager FuncionBotonesPaneles premio");
            Assert.False(Visible("Panel-Premio") || Visible("Panel-Pregunta"));

            // The wheel's diamond gives the bonus at once; a wrong answer loses the diamonds.
            Sembrar(r => r.Next(0, 7) == 4);
            C("llamar GameManager btn_new_ruleta");
            // Sprite 4 is the diamond card, which sets the diamonds to 3 directly.
            Esperar(2.5f);
            Assert.Equal(Tarjetas[4], Texto("lbl_nombre_tarjeta"));
            Assert.Equal(3, Datos.CantidadPuntosDiamante);
            Esperar(2);
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            C("llamar Panel-Pregunta SetActive true");
            // A wrong answer during the bonus clears the diamonds and leaves Crecimiento Personal
            // at 10.
            C("llamar GameManager Respuesta " + Boton(gm, false));
            Assert.Equal(0, Datos.CantidadPuntosDiamante);
            Assert.Equal(10, Datos.CantidadCrecimientoPersonal);
        }
    }

    [Fact]
    public void LaBombaQuitaLosDiamantesVibraYNoAbreElReloj()
    {
        using (Partida partida = new Partida())
        {
            GameManager gm = partida.EntrarJuego();
            Datos.CantidadPuntosDiamante = 2;
            // The bomb seed stops on Pérdida Explosiva, which clears the 2 diamonds.
            Girar(Bomba);
            Assert.Equal(Tarjetas[3], Texto("lbl_nombre_tarjeta"));
            Assert.Equal(0, Datos.CantidadPuntosDiamante);
            Assert.True(Dijo("Vibración"));
            Assert.True(Dijo("Sonido: Sonido-Bomba"));
            Assert.NotNull(Motor.Buscar("Efecto-7(Clone)"));
            Esperar(2);
            C("llamar GameManager FuncionBotonesPaneles intermedio");
            Assert.False(Visible("Panel-Pregunta"));
            // Swiche stays false, so after the bomb no question opens and the clock does not
            // start.
            Assert.False(Object.FindObjectOfType<RelojPreguntaScript>().Swiche);

            C("llamar GameManager btn_ruleta");
            Assert.True(gm.Numeros.Numero_Velocidad_Rotacion > 0);
        }
    }

    [Fact]
    public void LasAyudasCambianLaPreguntaQuitanDosMalasYLlenanElReloj()
    {
        using (Partida partida = new Partida())
        {
            GameManager gm = partida.EntrarJuego();
            Girar(AdquisicionClientes);
            Esperar(2);
            C("llamar GameManager FuncionBotonesPaneles intermedio");

            Datos.CantidadAyudaCambio = 2;
            string anterior = gm.pregunta;
            // The draw of 1 makes the replacement a multiple-choice question, and it keeps
            // category 5.
            Sembrar(r => r.Next(1, 3) == 1);
            C("llamar GameManager FuncionAyudaCambioPregunta");
            Assert.NotEqual(anterior, gm.pregunta);
            Assert.Equal(5, Categoria(gm));
            Assert.Equal(1, Datos.CantidadAyudaCambio);
            // The change help blocks input for about one second.
            Assert.True(Visible("Panel-Bloqueo"));
            Esperar(1);
            Assert.False(Visible("Panel-Bloqueo"));

            Datos.CantidadAyudadElimina = 1;
            // The correct button is recorded before the elimination help, so the test can check
            // that it survives.
            string correcta = Boton(gm, true);
            C("llamar GameManager FuncionAyudaEliminaRespuestasMalas");
            // Eliminating two wrong answers leaves two of the four buttons visible, and the
            // correct one is among them.
            Assert.Equal(2, Enumerable.Range(0, 4).Count(i => Visible("Boton-Respuesta-" + i)));
            Assert.True(Visible(Motor.Buscar(correcta).transform.parent.name));
            Assert.Equal(0, Datos.CantidadAyudadElimina);
            C("llamar GameManager FuncionAyudaEliminaRespuestasMalas");
            Assert.True(Dijo("Toast: No tienes Esta Ayuda."));

            // The draw of 2 makes the replacement true/false, where the elimination help is
            // refused with a toast.
            Sembrar(r => r.Next(1, 3) == 2);
            C("llamar GameManager FuncionAyudaCambioPregunta");
            Datos.CantidadAyudadElimina = 1;
            C("llamar GameManager FuncionAyudaEliminaRespuestasMalas");
            Assert.True(Dijo("Toast: Esta ayuda no funciona en este tipo de preguntas."));
            Assert.Equal(0, Datos.CantidadAyudaCambio);
            // With no change help left, a further request changes nothing.
            C("llamar GameManager FuncionAyudaCambioPregunta");
            Assert.Equal(0, Datos.CantidadAyudaCambio);

            // Five seconds later, the time help sets the seconds back to 30 and uses up the only
            // unit.
            Esperar(5);
            Datos.CantidadAyudaTiempo = 1;
            C("llamar RelojPreguntaScript agregarTiempo");
            Assert.Equal(30, RelojPreguntaScript.segundos);
            Assert.Equal(0, Datos.CantidadAyudaTiempo);
            Assert.Equal("0", Texto("lbl_tiempo"));
            C("llamar RelojPreguntaScript agregarTiempo");
            Assert.True(Dijo("Toast: No tienes esta ayuda."));
        }
    }

    [Fact]
    public void ElPunteroSuenaYSeInclinaMientrasTocaUnMarcador()
    {
        using (Partida partida = new Partida())
        {
            partida.EntrarJuego();
            // The wheel starts with its first marker under the pointer.
            Assert.Equal(-7, Objeto<Transform>("Imagen-Puntero").anguloLocal);
            Assert.Single(Consola.Historial, "Sonido: Sonido-Tic-Ruleta");
            Girar(AdquisicionClientes);
            // A full spin passes the pointer over more than 7 markers, and each one sounds a tic.
            Assert.True(Consola.Historial.Count(l => l == "Sonido: Sonido-Tic-Ruleta") > 7);
            Vector3 puntero = Motor.Buscar("Puntero-Ruleta").transform.position;
            // The pointer tilts to -7 only while a marker is within 18 units of it, and rests at 0
            // otherwise.
            bool tocando = Object.FindObjectOfType<GameManager>().Pos_Ruleta.Any(m => Vector3.Distance(m.position, puntero) < 18);
            Assert.Equal(tocando ? -7 : 0, Objeto<Transform>("Imagen-Puntero").anguloLocal);
        }
    }
}
