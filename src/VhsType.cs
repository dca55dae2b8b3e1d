/// <summary>
/// Names VHS tapes; None is zero and therefore the default value.
/// </summary>
public enum VhsType
{
    None,
    PianoGodzilla,
    Pizza,
    Sky,
    Portal,
    Fireplace
}
