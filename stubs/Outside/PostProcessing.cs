// Stand-in for Unity's Post Processing Stack v1 (plain: keeps the profile's settings, draws nothing).
namespace UnityEngine.PostProcessing
{
	public class PostProcessingBehaviour : MonoBehaviour
	{
		public PostProcessingProfile profile = new PostProcessingProfile();
	}

	/// <summary>
	/// Unlike v1, not a ScriptableObject.
	/// </summary>
	public class PostProcessingProfile : Object
	{
		public AmbientOcclusionModel ambientOcclusion = new AmbientOcclusionModel();
	}

	public class AmbientOcclusionModel
	{
		public enum SampleCount { Lowest, Low, Medium, High }
		public struct Settings { public SampleCount sampleCount; }
		public bool enabled = true;
		public Settings settings;
	}
}
