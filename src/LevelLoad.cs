using UnityEngine;
using System;

/// <summary>
/// The level chosen to play; GameControllerNew reads it from PlayerPrefs "SelectLevel" and NxtLevevl
/// moves it on.
/// </summary>
[System.Serializable]
public class LevelLoad : MonoBehaviour
{
	public static int selectedLevel;
}
