// Stand-in for Unity's legacy post-processing stack: the game only imports the namespace UnityEngine.PostProcessing.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
    }
}
