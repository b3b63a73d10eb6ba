using UnityEngine;

/// <summary>
/// Json资源管理器: the JSON text assets, "X.txt" -> Resources "Json/X" (src/Resources/Json/X.txt).
/// </summary>
public class JsonResourcesController
{
    protected const string JsonPath = "Json/";

    /// <summary>
    /// Loads the JSON text "X.txt"; null when there is none.
    /// </summary>
    public TextAsset GetJsonTextByName(string jsonName)
    {
        string name = jsonName;
        int dot = name.LastIndexOf('.');
        if (dot >= 0)
        {
            name = name.Substring(0, dot);
        }
        return Resources.Load(JsonPath + name, typeof(TextAsset)) as TextAsset;
    }
}
