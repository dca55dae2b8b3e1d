/// <summary>
/// Home room statuses; ResetHomeRoom sets None, which is the only value.
/// </summary>
public enum RoomStatusType
{
    None
}
