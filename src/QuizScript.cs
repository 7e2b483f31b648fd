/*
 * On Start, runs LlenarLista and then fills StaticPreguntaMultiple and StaticPreguntaFoV from the
 * inspector lists, but only when each is still empty.
 */
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public partial class QuizScript : MonoBehaviour
{
    public List<QuizListFalsoVerdadero> quizListBool = new List<QuizListFalsoVerdadero>();

    public List<QuizListScript> quizListScript = new List<QuizListScript>();

    public void funcionclonarlista_01()
    {
        if (StaticPreguntaMultiple.Count <= 0)
        {
            // A new list is built, so later adds or removes on quizListScript do not change
            // StaticPreguntaMultiple.
            StaticPreguntaMultiple = new List<QuizListScript>(quizListScript);
        }
    }

    public void funcionclonarlista_02()
    {
        if (StaticPreguntaFoV.Count <= 0)
        {
            StaticPreguntaFoV = new List<QuizListFalsoVerdadero>(quizListBool);
        }
    }

    void Start()
    {
        LlenarLista();
        funcionclonarlista_01();
        funcionclonarlista_02();
    }
}
