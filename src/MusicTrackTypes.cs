/// <summary>
/// Music tracks; SoundManager indexes its music clips by each value, so None is clip 0.
/// </summary>
public static class MusicTrackTypes
{
    public enum MusicTrackType
    {
        None,
        MusicCdPs1,
        MusicCdLoFi1,
        MusicCdLoFi2,
        MusicCdChillWave,
        MusicCdNorp,
        MusicCdJazzhop,
        MusicCdAmbient1,
        MusicCdAmbient2,
        MusicCdPiano,
        MusicCdPressure,
        AmbienceHomeRoom
    }
}
