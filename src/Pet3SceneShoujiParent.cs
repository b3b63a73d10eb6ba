/*
 * Every frame, registers this object's transform as ItemSceneController's collection parent once
 * the controller exists and no parent is set yet.
 */
using UnityEngine;

public class Pet3SceneShoujiParent : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
				if (ItemSceneController.Instance != null && ItemSceneController.Instance.m_shouJiParent == null)
						ItemSceneController.Instance.m_shouJiParent = transform;
		}
}
