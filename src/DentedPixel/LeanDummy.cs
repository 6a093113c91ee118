/*
 * An empty class in the DentedPixel namespace that holds no state or behaviour.
 */
using UnityEngine;

namespace DentedPixel {
	public class LeanDummy {
	}
}
