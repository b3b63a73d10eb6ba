using UnityEngine;

/// <summary>
/// Maps a pet skill type id to its description text.
/// </summary>
public class DataPetSkillType   {
	public int id;
	public string info;
}
