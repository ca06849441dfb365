// Stand-in for Master Audio: playing a sound logs its name.
public static class MasterAudio
{
	public static void PlaySound(string name) { UnityEngine.Debug.Log("Sound: " + name); }
}
