// Stand-in of Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): the components and the
// fields src sets; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour
	{
		public float intensity = 0.75f;
		public float blurSize = 1.0f;
		public int blurIterations = 1;
		public Shader fastBloomShader;

		// true when the bloom shader can be had
		public bool CheckResources()
		{
			if (fastBloomShader == null)
				fastBloomShader = Shader.Find("Hidden/FastBloom");
			return fastBloomShader != null;
		}
	}

	public class Grayscale : MonoBehaviour
	{
		public Shader shader;
	}
}
