// Stand-in for the post-processing package (UnityEngine.PostProcessing): a profile of effect switches; nothing is drawn.
namespace UnityEngine.PostProcessing
{
	public class PostProcessingModel
	{
		public bool enabled;
	}

	public class PostProcessingProfile : Object
	{
		public PostProcessingModel ambientOcclusion = new PostProcessingModel();
		public PostProcessingModel bloom = new PostProcessingModel();
		public PostProcessingModel colorGrading = new PostProcessingModel();
		public PostProcessingModel grain = new PostProcessingModel();
		public PostProcessingModel vignette = new PostProcessingModel();
	}

	public class PostProcessingBehaviour : MonoBehaviour
	{
		public PostProcessingProfile profile;
	}
}
