/*
 * Holds the home room's status and TV manager; resetting the room sets its status back to None.
 */
using UnityEngine;

public class HomeRoomManager : MonoBehaviour
{
    [SerializeField] public RoomStatusType currentRoomStatusType;
    [SerializeField] public TvVhsManager tvVhsManager;

    public void ResetHomeRoom() => currentRoomStatusType = RoomStatusType.None;
}
