// Stand-in for Unity's post-processing stack component (Unity is the host engine and is not
// rebuilt here): a plain script, nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { }
}
