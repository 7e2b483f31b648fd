/*
 * Adds two static lists to QuizScript, one for multiple-choice questions and one for true-or-false
 * questions, shared by every instance.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;

public partial class QuizScript: MonoBehaviour{

	public static List<QuizListScript> StaticPreguntaMultiple = new List<QuizListScript>();
	public static List<QuizListFalsoVerdadero> StaticPreguntaFoV = new List<QuizListFalsoVerdadero>();




}
