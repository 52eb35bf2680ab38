/*
 * Turns a JSON image description into a Material and hands it to a caller's callback, sometimes at
 * once and sometimes later. A description with a url is looked up first in MaterialManager's
 * cache, then in a file recorded in the LocalImage.xml index, and last is downloaded, saved and
 * added to that index. A description with uin and checkSum queues the callback per uin in
 * uinDelegates and starts one platform-native fetch. OnNdImagePathGot then loads the reported
 * file, calls every queued callback and, for the stored own uin, uploads the image and reports its
 * new url to the server. Awake must run first to set the singleton and fill imagesList from the
 * index.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ImageManager : MonoBehaviour
{	
    /// <summary>
    /// File name of the XML index under Utility.GetDataPath(), which maps image URLs to file names
    /// inside IMAGE_FOLDER. Awake reads it and fwriteXml appends to it.
    /// </summary>
    private const string IMAGE_CONFIG_FILE = "LocalImage.xml";
    private const string IMAGE_FOLDER = "images/";
    /// <summary>
    /// Maps each url to a stored file name that includes the extension. It is filled only in Awake,
    /// so images downloaded during this session are written to the index file but not added here.
    /// </summary>
    private Hashtable imagesList = new Hashtable();

	/* uin: UinDelegate */
	private Hashtable uinDelegates = new Hashtable();
	/// <summary>
	/// Keeps a queued callback together with the caller's object, so the same object is passed back
	/// when the material arrives.
	/// </summary>
	public class UinDelegateWithObj	//For 91 get material
	{
		public MaterialLoadedDelegate del;
		public object obj;
	}
	public class UinDelegate
	{
		public string uin;
		public ArrayList dels = new ArrayList();
	}

    private static ImageManager instance = null;
	/// <summary>
	/// Returns null until Awake has run on some ImageManager.
	/// </summary>
	public static ImageManager Instance()
	{
		return instance;
	}
	
	void Awake()
	{
		// A later ImageManager leaves the first one as instance and loads nothing.
		if (instance != null)
		{
			return;
		}
		instance = this;
		// Kept across scene loads so download coroutines and queued callbacks are not lost.
		DontDestroyOnLoad(transform.gameObject);
		
        string fileName = Utility.GetDataPath() + IMAGE_CONFIG_FILE;
        if (!File.Exists(fileName))
        {
        	return;
        }
		LoadImageFromLocalFolder(fileName);
	}

    public Hashtable AllImages
    {
        get { return imagesList; }
    }

	/// <summary>
	/// Expects either {"type":..,"url":..} or {"type":..,"uin":..,"checkSum":..}. If the type
	/// matches neither case, nothing happens and del is never called.
	/// </summary>
	public void GetMaterial(
		string jsonStr
		, MaterialLoadedDelegate del
		, object obj)	//For 91 get material
	{
		Debug.Log("[GetMaterial] Converting to json: " + jsonStr);

		if (string.IsNullOrEmpty(jsonStr))
		{
			Debug.LogWarning("Input jsonStr is null!");
			return;
		}
		// Strings without a '{' are rejected before they reach MiniJSON.
		if (jsonStr.IndexOf('{') == -1)
		{
			Debug.LogWarning("Incorrect format error: " + jsonStr);
			return;
		}
		IDictionary msgInfo = MiniJSON.jsonDecode(jsonStr) as IDictionary;
		if (msgInfo == null)
		{
			Debug.LogWarning("Json data returns null. Maybe format error.");
			return;
		}

		// Parsing ToString() accepts type as either a JSON number or a string. UploadFileCo writes
		// it as the string "0".
		int type = int.Parse(msgInfo["type"].ToString());
		switch ((EN_ImagePlatform)type)
		{
			case EN_ImagePlatform.ImgPlatform_TQ:
			{
				string url = msgInfo["url"].ToString();
				GetMaterial_Url(url, del, obj);
				break;
			}
			case EN_ImagePlatform.ImgPlatform_91:
			{
				string uin = msgInfo["uin"].ToString();
				string checkSum = msgInfo["checkSum"].ToString();
				GetMaterial_91(uin, checkSum, del, obj);
				break;
			}
		}
	}

	/// <summary>
	/// Looks up the url in three tiers: MaterialManager by name, then the local file named in
	/// imagesList, then a web download.
	/// </summary>
	private void GetMaterial_Url(string url, MaterialLoadedDelegate del, object obj)
	{
		Material material = MaterialManager.Instance().GetMaterialByName(url);
		if (material != null)
		{
            // Exceptions thrown by the callback are logged and not passed on to the caller.
            try
            {
				del(material, obj);
			}
			catch (System.Exception e)
			{
				Debug.LogError("GetMaterial exception: " + e);
				return;
			}
			return;
		}

        if (imagesList.Contains(url))
        {
            // For example, an index entry "k3.png" resolves to GetDataPath() + "images/k3.png".
            string fileName = Utility.GetDataPath() + IMAGE_FOLDER + imagesList[url].ToString();
            // The 100x100 size is only a placeholder; Texture2D.LoadImage replaces it with the
            // decoded image's real size.
            Texture2D texFromLocal = new Texture2D(100, 100);
            FileInfo theSourceFile = null;
            FileStream reader = null;
            theSourceFile = new FileInfo(fileName);
            if (theSourceFile != null && theSourceFile.Exists)
            {
                reader = theSourceFile.OpenRead();
            }
            else
            {
                // When the indexed file is missing, the method returns without falling back to a
                // download, so del is not called.
                Debug.LogWarning("File not got: " + fileName);
                return;
            }

            // Reads the whole file with one Read call into a buffer sized to the file length.
            int nBytes = (int)theSourceFile.Length;
            byte[] ByteArray = new byte[nBytes];
            int nBytesRead = reader.Read(ByteArray, 0, nBytes);
            reader.Close();

            if (!texFromLocal.LoadImage(ByteArray))
            {
                Debug.LogWarning("Load image failed: " + fileName);
				return;
            }
			// The material is named by its url, so the next request for the same url returns at
			// the MaterialManager lookup above.
			string materialName = url;
			material = MaterialManager.Instance().GetMaterial(materialName, texFromLocal);

            try
            {
				del(material, obj);
			}
			catch (System.Exception e)
			{
				Debug.LogError("GetMaterial exception: " + e);
				return;
			}
        }
        else
        {
            GetTexureByUrl(url, del, obj);
        }
    }

	/// <summary>
	/// Builds the cache name as uin followed by checkSum, e.g. "1001" + "abc" gives "1001abc". A
	/// new checkSum for the same uin therefore misses the cache and triggers a fresh fetch.
	/// </summary>
	private void GetMaterial_91(
		string uin
		, string checkSum
		, MaterialLoadedDelegate del
		, object obj)
	{
		string materialName = string.Empty + uin + checkSum;
		Material material = MaterialManager.Instance().GetMaterialByName(materialName);
		Utility.DebugStr("MaterialName: " + materialName + ". Material: " + material);

		if (material != null)
		{
			Utility.DebugStr("Material loaded: " + materialName);
            try
            {
				del(material, obj);
			}
			catch (System.Exception e)
			{
				Debug.LogError("GetMaterial exception: " + e);
				return;
			}
			return;
		}

		UinDelegateWithObj udo = new UinDelegateWithObj();
		udo.del = del;
		udo.obj = obj;

		ArrayList dels = null;
		// Queues only when the build constant and the runtime platform match. On any other
		// platform the method returns and del is never called.
		if (Consts.PLATFORM == EN_PLATFORM.Platform_91 && Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The first request for a uin creates its queue and starts the native fetch. Later
			// requests before the reply only join the queue, so there is one native call per
			// pending uin.
			if (!uinDelegates.Contains(uin))
			{
				UinDelegate ud = new UinDelegate();
				ud.uin = uin;
				dels = ud.dels;
				uinDelegates.Add(uin, ud);
                 NativeInterface.GetPortrait_Wrapper(uin, checkSum);
			}
			else
			{
				dels = (uinDelegates[uin] as UinDelegate).dels;
			}
		}
		else if (Consts.PLATFORM == EN_PLATFORM.Platform_91Android && Application.platform == RuntimePlatform.Android 
            || Consts.PLATFORM== EN_PLATFORM.Platform_360_Android && Application.platform == RuntimePlatform.Android
            || Consts.PLATFORM == EN_PLATFORM.Platform_ND_Android && Application.platform == RuntimePlatform.Android)
		{
			if (!uinDelegates.Contains(uin))
			{
				UinDelegate ud = new UinDelegate();
				ud.uin = uin;
				dels = ud.dels;
				uinDelegates.Add(uin, ud);
				//call  android jni for  image
				AndroidJavaClass jcl = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jcl.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("getImagePath", uin, checkSum);
			}
			else
			{
				dels = (uinDelegates[uin] as UinDelegate).dels;
			}
		}
		else
		{
			return;
		}

		// dels points at the list held inside the table entry, so adding here extends that uin's
		// queue.
		dels.Add(udo);
	}

    /// <summary>
    /// Expects JSON with uin, checkSum and portraitPath. An unknown uin is logged and ignored. If
    /// the file is missing or cannot be decoded, the queue is dropped without calling its
    /// callbacks, so a later GetMaterial starts a new native request.
    /// </summary>
    public void OnNdImagePathGot(string message)
    {
        Debug.Log("[NdImage path got] Converting to json: " + message);

        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        IDictionary msgInfo = MiniJSON.jsonDecode(message) as IDictionary;
        string uin = msgInfo["uin"].ToString();
        if (!uinDelegates.Contains(uin))
        {
            Debug.LogError("Uin not found? " + uin);
            return;
        }

        string checkSum = msgInfo["checkSum"].ToString();
        string portraitPath = msgInfo["portraitPath"].ToString();
        
        Texture2D tex = new Texture2D(100, 100);
			FileInfo theSourceFile = null;
			FileStream reader = null;
			theSourceFile = new FileInfo(portraitPath);
			if (theSourceFile != null && theSourceFile.Exists)
			{
                reader = theSourceFile.OpenRead();
			}
			else
			{
				Debug.LogWarning("File not got: " + portraitPath);
				uinDelegates.Remove(uin);
				return;
			}

			int nBytes = (int)theSourceFile.Length;
			byte[] ByteArray = new byte[nBytes];
			int nBytesRead = reader.Read(ByteArray, 0, nBytes);
            reader.Close();

			if (!tex.LoadImage(ByteArray))
			{
				Debug.LogWarning("Load image failed: " + portraitPath);
				uinDelegates.Remove(uin);
				return;
			}
		// Uses the same uin+checkSum naming as GetMaterial_91, so later requests hit the
		// MaterialManager cache.
		string materialName = string.Empty + uin + checkSum;
		Utility.DebugStr("Got 91 portait, materialName: " + materialName);
		Material material = MaterialManager.Instance().GetMaterial(materialName, tex);

        UinDelegate ud = uinDelegates[uin] as UinDelegate;
        // Each callback runs in its own try block, so one that throws does not stop the rest.
        foreach (UinDelegateWithObj udo in ud.dels)
        {
			MaterialLoadedDelegate del = udo.del;
			object obj = udo.obj;
            try
            {
                del(material, obj);
            }
            catch (System.Exception e)
            {
                Debug.LogError("GetMaterial exception: " + e);
            }
        }
        // The queue is removed only after every callback has run.
        uinDelegates.Remove(uin);

        // Only the portrait of the uin stored as the player's own is uploaded.
        string curUin = StoredData.Instance().GetValueByKey(Consts.Store_91_Uin);
        if (curUin.Equals(uin))
        {
			string uploadImageUrl = StoredData.Instance().GetValueByKey(Consts.Store_UploadImageUrl);
			// For example, RoleId 42 gives the upload base followed by "upload.php?id=42".
			string uploadURL = uploadImageUrl + string.Format("upload.php?id={0}", Hero.Instance().RoleId);
            this.StartCoroutine(UploadFileCo(portraitPath, uploadURL));
        }
    }

	/// <summary>
	/// Posts the file as multipart field "file" and expects a JSON reply with ErrCode and FileName,
	/// where ErrCode 0 means success. It then builds a url-type description in the form GetMaterial
	/// accepts and sends it to the server together with the hero's name.
	/// </summary>
	private IEnumerator UploadFileCo(string localFileName, string uploadURL) 
    {
        Utility.DebugStr("Upload file: " + localFileName + ", to: " + uploadURL);

        FileInfo theSourceFile = null;
        FileStream reader = null;
        theSourceFile = new FileInfo(localFileName);
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenRead();
        }
        else
        {
            Debug.LogWarning("File not got: " + localFileName);
            yield break;
        }
        int nBytes = (int)theSourceFile.Length;
        byte[] ByteArray = new byte[nBytes];
        int nBytesRead = reader.Read(ByteArray, 0, nBytes);
        reader.Close();

        // Create a Web Form
        WWWForm postForm = new WWWForm();
        postForm.AddBinaryData("file", ByteArray);
        
        WWW upload = new WWW(uploadURL, postForm);           
		yield return upload;
        // A network error is only logged, and the upload is not retried.
        if (upload.error == null) 
        {
            Utility.DebugStr("upload success: " + upload.text); //For check right uploading
            if (string.IsNullOrEmpty(upload.text))
			{
				Debug.LogError("Upload image returns nothing");
				yield break;
			}
			IDictionary uploadRet = MiniJSON.jsonDecode(upload.text) as IDictionary;
			int errCode = int.Parse(uploadRet["ErrCode"].ToString());
			if (errCode != 0)
			{
				Debug.LogError("Upload image returns error: " + errCode);
				yield break;
			}
			string downloadFileName = uploadRet["FileName"].ToString();

			Hashtable imgJson = new Hashtable();
			// Stored as the string "0", which GetMaterial's int.Parse(ToString()) accepts.
			imgJson["type"] = 0 + string.Empty;
            string uploadImageUrl = StoredData.Instance().GetValueByKey(Consts.Store_UploadImageUrl);
            imgJson["url"] = string.Empty + uploadImageUrl + downloadFileName;
			string imgJsonStr = MiniJSON.jsonEncode(imgJson);

			if (GMNetManager.Instance())
			{
		        PacketBuilder opb = new PacketBuilder();
		        GMNetManager.Instance().SendData(opb.CGChangeNameImageReq(Hero.Instance().Name, imgJsonStr),
		            opb.GetPacket());
			}
        } 
        else 
        {
            Debug.Log("Error during upload: " + upload.error);
        }
    }

    /// <summary>
    /// Reads &lt;images&gt;&lt;img url=".." playerIcon=".."/&gt;...&lt;/images&gt; into imagesList.
    /// A repeated url keeps its last entry. If parsing or attribute access throws, the index file
    /// is deleted, so the next download recreates it through CreateXml.
    /// </summary>
    private void LoadImageFromLocalFolder(string file)
    {
        FileInfo theSourceFile = null;
        StreamReader reader = null;
        string text = string.Empty;
        theSourceFile = new FileInfo(file);
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenText();
        }
        if (reader == null)
        {
            return;
        }

        try
        {
            text = reader.ReadToEnd();
            XmlDocument xml = new XmlDocument();
            // With no resolver set, no external resources are fetched while the document is
            // parsed.
            xml.XmlResolver = null;
            xml.LoadXml(text);
            XmlNode root = xml.FirstChild;
            XmlNodeList list = root.ChildNodes;
            if (list != null)
            {
                for(int i = 0; i < list.Count; i++)
                {
                    string url = list[i].Attributes[ "url" ].Value;
                    string playerIcon = list[i].Attributes["playerIcon"].Value;
                    imagesList[url] = playerIcon;
                }
            }
            return;
        }
        catch (System.Exception e)
        {
            Debug.LogError("Read world chat exception: " + e);
            // The reader is closed before the delete so the file is not held open. Setting it to
            // null keeps the finally block from closing it again.
            reader.Close();
            reader = null;
            File.Delete(file);
            return;
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }
        }
    }

    private void GetTexureByUrl(string url, MaterialLoadedDelegate del, object obj)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www, url, del, obj));
    }

    private IEnumerator WaitForRequest(WWW www, string url, MaterialLoadedDelegate del, object obj)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            // Uses a random base name plus the url's extension. For a url ending in "/a.png" and a
            // random "k3", loadImage saves images/k3.png and the index records "k3.png". nameImage
            // is passed without the extension because loadImage appends it.
            string nameImage = Utility.CreateRandomString();
            string extension = Path.GetExtension(url);
            string imageName = nameImage + extension;

            loadImage(url, nameImage, www.bytes);

			string materialName = url;
			Material material = MaterialManager.Instance().GetMaterial(materialName, www.texture);

            try
            {
                del(material, obj);
            }
            catch (System.Exception e)
            {
                Debug.LogError("GetMaterial exception: " + e);
            }

            // The index is updated only after a successful download. On a WWW error, del is never
            // called.
            fwriteXml(url, imageName);
        }
        else
        {
            Debug.LogWarning("WWW Error: " + www.error);
        }
    }

    /// <summary>
    /// Creates the images folder if needed. File.Create overwrites any existing file with the same
    /// name.
    /// </summary>
    public static void loadImage(string url, string imageName, byte[] bytes)
    {
        string path = Utility.GetDataPath() + IMAGE_FOLDER;
 
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        string extension = Path.GetExtension(url);
        string fileName = path + imageName + extension;
        FileStream fid = File.Create(fileName);
        fid.Write(bytes, 0, bytes.Length);
        fid.Close();
    }

    /// <summary>
    /// Appends an &lt;img&gt; under the "images" root. An unreadable index is deleted, recreated
    /// empty and reloaded, and a missing index is written fresh by CreateXml with this single
    /// entry. The same url may be appended more than once.
    /// </summary>
    private void fwriteXml(string url, string playerIcon)
    {
        string fileName = Utility.GetDataPath() + IMAGE_CONFIG_FILE;
        if (File.Exists(fileName))
        {
            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fileName);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Write image file failed: " + e);
                File.Delete(fileName);
                CreateXmlIfNotExists();
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fileName);
            }
            XmlNode root = xmlDoc.SelectSingleNode("images");
            XmlElement image = xmlDoc.CreateElement("img");
            image.SetAttribute("url", url);
            image.SetAttribute("playerIcon", playerIcon.ToString());
            root.AppendChild(image);
            xmlDoc.Save(fileName);
        }
        else
        {
            CreateXml(url, playerIcon);
        }
    }

    /// <summary>
    /// Writes an empty &lt;images&gt; root only when no index exists. It is used after a corrupt
    /// index has been deleted.
    /// </summary>
    private void CreateXmlIfNotExists()
    {
        string fileName = Utility.GetDataPath() + IMAGE_CONFIG_FILE;
        if (!File.Exists(fileName))
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement profileRoot = xmlDoc.CreateElement("images");
            xmlDoc.AppendChild(profileRoot);
            xmlDoc.Save(fileName);
        }
    }

    private void CreateXml(string url, string playerIcon)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement profileRoot = xmlDoc.CreateElement("images");
        xmlDoc.AppendChild(profileRoot);

        XmlElement image = xmlDoc.CreateElement("img");
        image.SetAttribute("url", url);
        image.SetAttribute("playerIcon", playerIcon.ToString());
        profileRoot.AppendChild(image);
        string fileName = Utility.GetDataPath() + IMAGE_CONFIG_FILE;
        xmlDoc.Save(fileName);
    }
}
