/*
 * Lists the four attachment kinds: region, bounding box, mesh and skinned mesh.
 */
using UnityEngine.Rendering;
using UnityEngine.Assertions;
using UnityEngine;

namespace Spine {
	public enum AttachmentType {
		region, boundingbox, mesh, skinnedmesh
	}
}
