using UnityEngine;

public class BonusManager : MonoBehaviour
{
    // The bonuses hold no state in this program, so there is nothing to set or reset.
    public void SetOrResetBonuses()
    {
    }
}
