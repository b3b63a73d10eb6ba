/*
 * Cuts sprites out of atlas images described in an XML inventory and returns them as separate
 * textures keyed by sprite name. Initialization loads the texture and frame-animation XML
 * documents through the main controller's XML resource controller, then calls Cut, which builds
 * the login dictionary from LoginTexture.png. Each cut loads the atlas image, walks the XML nodes
 * for that atlas and image, and copies each sprite's pixel rectangle into a new Texture2D through
 * ScaleTextureCutOut. Parsing scratch values live in shared fields, but every call returns its own
 * new dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public class CutTextureManager
{
    protected XmlDocument m_textureInfoXML;
    protected XmlDocument m_FrameAnimationXML;

    private Texture cutTexture;
    protected Dictionary<string, Texture> m_testTextureDic;
    private Dictionary<string, Texture> result;
    private Vector2 atlasSize;
    private Rect itemRect;
    /// <summary>
    /// Scratch values that every cut overwrites; only the returned dictionary is new on each call.
    /// </summary>
    private float posX, posY, wide, heigh;

    public readonly string TestAtlas = "TestAtlas";
    public readonly string LoginAtlas = "LoginAtlas";
    public readonly string GameMenuAtlas = "GameMenuAtlas";
    public readonly string EffectAtlas = "EffectAtlas";
    public readonly string PropTexture = "PropAtlas";
    public readonly string CandyAtlas = "CandyAtlas";
    public readonly string UIAtlas = "UIAtlas";

    private XmlNode xmlNodes_textureatlas;
    private XmlNode textureItemList;
    private String itemName = String.Empty;
    private XmlNode item;
    private XmlNodeList atlasItems;
    private XmlNodeList textureItem;
    private XmlNodeList itemList;
    private XmlElement atlasItem;
    private XmlElement texture;
    private XmlElement el;
    private Color[] pixels;
    Texture2D newTexture = null;
    public CutTextureManager() { }

    private MainController m_mainController
    {
        get;
        set;
    }

    internal XmlDocument m_TextureInfoXmlMemory
    {
        get
        {
            return m_textureInfoXML;
        }
        set
        {
            m_textureInfoXML = value;
        }
    }

    internal XmlDocument m_FrameAnimationXMLMemory
    {
        get
        {
            return m_FrameAnimationXML;
        }
        set
        {
            m_FrameAnimationXML = value;
        }
    }

    internal Dictionary<string, Texture> m_testTextureDicMemory
    {
        get
        {
            return m_testTextureDic;
        }
        set
        {
            m_testTextureDic = value;
        }
    }

    /// <summary>
    /// Filled by Cut with the sprites of the login atlas.
    /// </summary>
    internal Dictionary<string, Texture> m_LoginTextureDic
    {
        get;
        set;
    }
    public void Initialization(MainController mainController)
    {
        m_mainController = mainController;
        // Both documents are loaded before Cut, which reads m_TextureInfoXmlMemory; the
        // frame-animation document is only stored here.
        this.m_TextureInfoXmlMemory = m_mainController.XMLResourcesControllerMemory.GetXMLDocumentByType("TextureInfoInVentory.xml", XMLResourcesController.XMLSrructType.diyStruct);
        this.m_FrameAnimationXMLMemory = m_mainController.XMLResourcesControllerMemory.GetXMLDocumentByType("FrameAnimationResourcesInventory.xml", XMLResourcesController.XMLSrructType.diyStruct);
        Cut();


    }


    public void Cut()
    {
        m_LoginTextureDic = CutTextureAtlas(LoginAtlas, "LoginTexture.png",1);
        
    }

    /// <summary>
    /// Reads a layout where AtlasItem elements carry atlasName, their TextureItem children carry
    /// textureName, and each item child gives spriteName, x, y, wide and heigh. Coordinates are
    /// used exactly as written, with no vertical flip.
    /// </summary>
    private Dictionary<string, Texture> CutTextureAtlas(string atlasName, string textureName)
    {
        cutTexture = m_mainController.XMLResourcesControllerMemory.GetTextureResourceByName(textureName);
        result = new Dictionary<string, Texture>();
        xmlNodes_textureatlas = this.m_TextureInfoXmlMemory.SelectSingleNode("TextureAtlas");
        atlasItems = xmlNodes_textureatlas.SelectNodes("AtlasItem");
        for (int i = 0; i < atlasItems.Count; i++)
        {
            atlasItem = (XmlElement)atlasItems[i];

            if (atlasItem.GetAttribute("atlasName") != atlasName)
            {
                continue;
            }
            textureItemList = atlasItems[i];
            textureItem = textureItemList.SelectNodes("TextureItem");
            for (int j = 0; j < textureItem.Count; j++)
            {
                texture = (XmlElement)textureItem[j];
                // Compares against the file name minus its last four characters; for example,
                // LoginTexture.png becomes LoginTexture.
                if (texture.GetAttribute("textureName") != textureName.Substring(0, textureName.Length - 4))
                    continue;

                item = textureItem[j];
                itemList = item.SelectNodes("item");
                for (int m = 0; m < itemList.Count; m++)
                {
                    el = (XmlElement)itemList[m];
                    itemName = el.GetAttribute("spriteName");

                    posX = float.Parse(el.GetAttribute("x").ToString());
                    posY = float.Parse(el.GetAttribute("y").ToString());
                    wide = float.Parse(el.GetAttribute("wide").ToString());
                    heigh = float.Parse(el.GetAttribute("heigh").ToString());
                    itemRect = new Rect(posX, posY, wide, heigh);
                    // Dictionary.Add throws an ArgumentException if two sprites share a name.
                    result.Add(itemName, (Texture)ScaleTextureCutOut((Texture2D)cutTexture, itemRect));
                }
            }
        }
        Debug.Log(textureName+"：切割图片"+result.Count);
        return result;
    }
    /// <summary>
    /// Layout used by Cut: TextureAtlas, then an element named after the atlas, then one named
    /// after the image without its extension that carries width and height, whose sprite children
    /// give n, x, y, w and h. The int parameter only tells this overload apart from the other.
    /// </summary>
    private Dictionary<string, Texture> CutTextureAtlas(string atlasName, string textureName, int indexx)
    {
        cutTexture = m_mainController.XMLResourcesControllerMemory.GetTextureResourceByName(textureName);
        result = new Dictionary<string, Texture>();
      
        XmlNode TextureAtlas = this.m_TextureInfoXmlMemory.SelectSingleNode("TextureAtlas");
        XmlNode atlasNode = TextureAtlas.SelectSingleNode(atlasName);
        string textureName1 = textureName.Substring(0, textureName.Length - 4);
        XmlNode textureNode = atlasNode.SelectSingleNode(textureName1);
        XmlNodeList textureNodeList = atlasNode.SelectNodes(textureName1);
        XmlElement texture = (XmlElement)textureNodeList[0];
        // The atlas height read here is needed to flip each sprite's y below.
        atlasSize = new Vector2(float.Parse(texture.GetAttribute("width")), float.Parse(texture.GetAttribute("height")));

        XmlNodeList itemNodeList = textureNode.SelectNodes("sprite");
        for (int n = 0; n < itemNodeList.Count; n++)
        {
            el = (XmlElement)itemNodeList[n];//获取test节点的第n个属性集合
            itemName = el.GetAttribute("n");

            posX = float.Parse(el.GetAttribute("x").ToString());
            posY = float.Parse(el.GetAttribute("y").ToString());
            wide = float.Parse(el.GetAttribute("w").ToString());
            heigh = float.Parse(el.GetAttribute("h").ToString());
            // Converts a top-based y into the bottom-based rows that Texture2D.GetPixels uses. For
            // example, in an atlas 1024 high, a sprite at y 10 with h 100 starts at row 1024 - 100
            // - 10 = 914.
            float newPosY = atlasSize.y - heigh - posY;
            itemRect = new Rect(posX, newPosY, wide, heigh);
            result.Add(itemName, (Texture)ScaleTextureCutOut((Texture2D)cutTexture, itemRect));
        }
        return result;
    }

    /// <summary>
    /// Copies the given pixel rectangle into a new texture sized to the rectangle. GetPixels
    /// requires the source texture to be readable, and the rectangle's position and size are
    /// truncated to whole pixels when read.
    /// </summary>
    private Texture2D ScaleTextureCutOut(Texture2D originalTexture, Rect rect)
    {
        pixels = new Color[(int)(rect.width * rect.height)];

        newTexture = new Texture2D(Mathf.CeilToInt(rect.width), Mathf.CeilToInt(rect.height));
        pixels = originalTexture.GetPixels((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height);
        newTexture.SetPixels(pixels);
        newTexture.anisoLevel = 2;
        newTexture.Apply(); return newTexture;
    }
}
