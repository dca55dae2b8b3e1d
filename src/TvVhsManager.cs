using UnityEngine;

/// <summary>
/// The home room's VCR and the tape in it.
/// </summary>
public class TvVhsManager : MonoBehaviour
{
    [SerializeField] public VhsType currentVhs;

    public void ResetVcrPlayer() => currentVhs = VhsType.None;
}
