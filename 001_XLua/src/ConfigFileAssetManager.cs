/*
 * Keeps configuration files in memory, keyed by file name without extension, so other code can
 * read them as text or as bytes. LoadFromCacheOrDownload runs as a coroutine. When the requested
 * name and hash pair differs from the current one, it unloads the old pair through FileAssetUtils
 * and waits for DownloadAssetBundle. It then reads the bytes back with GetFileAsset and unpacks
 * every zip entry into the dictionary. LoadText, LoadBytes and IsFileExist only read that
 * dictionary, so they find nothing until a load has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using MyDebug;

public class ConfigFileAssetManager : MonoSingleton<ConfigFileAssetManager>
{
    /// <summary>
    /// Never cleared: a later archive overwrites entries whose keys match, while keys missing from
    /// it keep their earlier bytes.
    /// </summary>
    private Dictionary<string, byte[]> ConfigFileData = new Dictionary<string, byte[]>();
    public string fileName;
    public string sha1;
    private bool needReload;
    private bool inited;

    //从网络加载
    public IEnumerator LoadFromCacheOrDownload(string fileName, string url, string sha1)
    {
        // A repeat call with the same name and hash does nothing.
        if (this.fileName != fileName || this.sha1 != sha1)
        {
            // needReload is raised only on the first change, so ReloadAllConfig runs after the
            // first load and not after later ones.
            if (!inited)
            {
                needReload = true;
            }
            inited = true;
            MonoSingleton<FileAssetUtils>.inst.Unload(this.fileName, this.sha1);
            this.fileName = fileName;
            this.sha1 = sha1;
            yield return StartCoroutine(MonoSingleton<FileAssetUtils>.inst.DownloadAssetBundle(url, this.fileName, this.sha1, MonoSingleton<GameConfigManager>.inst.Config.assetEncrypt, MonoSingleton<GameConfigManager>.inst.Config.assetPrivateKey));//等待资源下载并解压
            byte[] DatBytes = MonoSingleton<FileAssetUtils>.inst.GetFileAsset(fileName, sha1);

            using (ZipInputStream zipStream = new ZipInputStream(new MemoryStream(DatBytes)))
            {
                ZipEntry entry;
                while ((entry = zipStream.GetNextEntry()) != null)
                {
                    using (MemoryStream streamWriter = new MemoryStream())//new一个内存流
                    {
                        int size = 2048;
                        byte[] bytes = new byte[2048];
                        while (true)
                        {
                            // Read returns 0 at the end of the current entry, and the data is
                            // copied in chunks of at most 2048 bytes.
                            size = zipStream.Read(bytes, 0, bytes.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(bytes, 0, size);//将解压后的writeFileContent写入内存流里
                            }
							else
							{
								break;
							}
                        }
                        // An entry named "Tables/Item.txt" is stored under "Item", so two entries
                        // with the same base name in different folders leave only the last one.
                        ConfigFileData[Path.GetFileNameWithoutExtension(entry.Name)] = streamWriter.ToArray();//取得内存流中的byte数组
                    }
                }
            }

            if (needReload)
            {
                ConfigDataHelper.ReloadAllConfig(); //释放并创建所有配置
                needReload = false;
            }
        }
    }

    public string LoadText(string fileName)
    {
        if (ConfigFileData.ContainsKey(fileName))
        {
            return Encoding.UTF8.GetString(ConfigFileData[fileName]);
        }
        else
        {
            Debug.LogError(fileName + " not exit");
            return null;
        }
    }

    public byte[] LoadBytes(string fileName)
    {
        Debug.Log("LoadBytes : " + fileName);
        if (ConfigFileData.ContainsKey(fileName))
        {
            // Returns the stored array itself, so a caller that changes it changes what later
            // calls receive.
            return ConfigFileData[fileName];
        }
        else
        {
            Debug.LogError(fileName + " not exit");
            return null;
        }
    }

    public bool IsFileExist(string fileName)
    {
        return ConfigFileData.ContainsKey(fileName);
    }

	public override void Release()
	{
		
	}
}
