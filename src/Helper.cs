/*
 * Logs a title followed by the list's items joined with commas.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Helper
{
    public static void UnityDebugOfListOfSimpleObjects<T>(List<T> list, string title) => Debug.Log(title + ": " + string.Join(", ", list));
}
