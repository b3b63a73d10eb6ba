using UnityEngine;
using System.Xml;

/// <summary>
/// XML资源管理器: the prefabs, textures and XML inventories the framework loads by file name.
///
/// Path rule (Unity Resources folder = src/Resources):
///   "X.prefab" -> Resources "Prefabs/Ini/X"  (src/Resources/Prefabs/Ini/X.prefab). This covers the
///                 start-up prefabs (AudioController.prefab, BootUI.prefab, ...), the UI prefabs the
///                 processes load (LoginUI, LobbyUI, GameingUI) and the process prefabs named by
///                 BearProcessController (BootProcess.prefab ... GameingProcess.prefab).
///   "X.png"    -> Resources "Textures/X".
///   "X.xml"    -> Resources "Xml/X"          (src/Resources/Xml/X.xml).
/// </summary>
public class XMLResourcesController
{
    /// <summary>
    /// How an XML document is laid out.
    /// </summary>
    public enum XMLSrructType
    {
        /// <summary>
        /// The game's own layout, read node by node by its reader.
        /// </summary>
        diyStruct,
    }

    protected const string IniPrefabPath = "Prefabs/Ini/";

    protected const string TexturePath = "Textures/";

    protected const string XMLPath = "Xml/";

    /// <summary>
    /// Builds a new instance of the prefab "X.prefab" and returns it; the caller parents it and
    /// reads its components.
    /// </summary>
    public GameObject GetIniPrefabResourceByName(string prefabName)
    {
        GameObject prefab = Resources.Load(IniPrefabPath + GetNameWithoutExtension(prefabName), typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("XMLResourcesController: no prefab " + prefabName);
            return null;
        }
        GameObject instance = (GameObject)Object.Instantiate(prefab);
        instance.name = prefab.name;
        return instance;
    }

    /// <summary>
    /// Loads the texture "X.png".
    /// </summary>
    public Texture GetTextureResourceByName(string textureName)
    {
        return Resources.Load(TexturePath + GetNameWithoutExtension(textureName), typeof(Texture2D)) as Texture;
    }

    /// <summary>
    /// Loads the XML document "X.xml".
    /// </summary>
    public XmlDocument GetXMLDocumentByType(string fileName, XMLSrructType type)
    {
        TextAsset xmlText = Resources.Load(XMLPath + GetNameWithoutExtension(fileName), typeof(TextAsset)) as TextAsset;
        if (xmlText == null)
        {
            Debug.LogError("XMLResourcesController: no xml " + fileName);
            return null;
        }
        XmlDocument document = new XmlDocument();
        switch (type)
        {
            case XMLSrructType.diyStruct:
                document.LoadXml(xmlText.text);
                break;
            default:
                break;
        }
        return document;
    }

    /// <summary>
    /// "BootUI.prefab" -> "BootUI".
    /// </summary>
    private string GetNameWithoutExtension(string fileName)
    {
        int dot = fileName.LastIndexOf('.');
        if (dot < 0)
        {
            return fileName;
        }
        return fileName.Substring(0, dot);
    }
}
