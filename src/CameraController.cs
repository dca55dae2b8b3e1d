using System.Collections;
using UnityEngine;

/// <summary>
/// The camera's screen material, which holds the CRT keyword and the short chromatic aberration.
/// </summary>
public class CameraController : MonoBehaviour
{
    [SerializeField] public Material cameraMaterial;

    public void StartChromaticAberration() => StartCoroutine(ChromaticAberration());

    private IEnumerator ChromaticAberration()
    {
        cameraMaterial.EnableKeyword("CHROMATIC_ABERRATION");
        yield return new WaitForSeconds(0.3f);
        cameraMaterial.DisableKeyword("CHROMATIC_ABERRATION");
    }
}
