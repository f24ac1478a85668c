using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class AssetBundleResMap {

    public string sName;

    // 每个资源包有一张这样的表。
    public Dictionary<string, UnityEngine.Object> mapRes = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Rebuilds mapRes from the bundle's main text asset. Each line must have exactly two
    /// tab-separated fields, a key and an asset name. Other lines and assets that fail to load are
    /// skipped, and a repeated key makes Add throw.
    /// </summary>
    virtual public void ParseAssetBundleByPackgeDef(AssetBundle asb)
    
    {
        sName = asb.name;

        mapRes.Clear();

        // 解析这个资源包的主分析文件
        TextAsset text_asset = asb.mainAsset as TextAsset;
        if (text_asset != null)
        {
            StringReader reader = new StringReader(text_asset.ToString());
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] strTemp = line.Split('\t');
                if (strTemp.Length == 2)
                {
                    Object tempObject = asb.LoadAsset(strTemp[1]);
                    if (tempObject != null)
                    {
                        mapRes.Add(strTemp[0], tempObject);
                    }
                }
            }
        }
    }

    public Object GetResByPath(string sPath)
    {
        // An unknown path yields null rather than throwing.
        if (mapRes.ContainsKey(sPath))
        {
            return mapRes[sPath];
        }
        return null;
    }
}
