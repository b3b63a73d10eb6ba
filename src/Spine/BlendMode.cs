/*
 * Lists the four blend modes: normal, additive, multiply and screen.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Assertions;

using Debug = UnityEngine.Debug;

namespace Spine {
	public enum BlendMode {
		normal, additive, multiply, screen
	}
}
