using UnityEngine;

public class GarageController : MonoBehaviour
{
    // The garage holds no state in this program, so there is nothing to reset.
    public void ResetGarage()
    {
    }
}
