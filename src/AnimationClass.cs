/// <summary>
/// One legacy animation clip of the tube runner: which state plays it, its clip name, its speed and
/// the crossfade length used to blend into it.
/// </summary>
[System.Serializable]
public class AnimationClass
{
	public enumAnimationType AnimationType;
	public string AnimationName;
	public float AnimationSpeed = 1;
	public float AnimationBlandField = 0.3f;
}
