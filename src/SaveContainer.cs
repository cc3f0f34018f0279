/*
 * Holds a whole save slot and writes it as an XML file in the persistent data folder, with a PNG
 * screenshot beside it that shares the same numeric id. The current slot number lives in
 * PlayerPrefs under "SaveFileNumber". getAndSetNextSaveFilePath or setCurrentId must set it before
 * saveMeAsCurrent, saveScreenShot or deleteCurrentSave use it. Static caches hold the loaded saves
 * and the decoded screenshots. deleteSelf and getScreenshot keep those caches in step with the
 * files.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using UnityEngine;
using System;
using UnityEngine.UI;

[XmlRoot("SaveCollection")]
public class SaveContainer
{
    [XmlAttribute("fatigue")]
    public float fatigue;
    [XmlAttribute("hunger")]
    public float hunger;
    [XmlAttribute("daynumber")]
    public int dayNumber;
    [XmlAttribute("winter")]
    public bool winter;
    [XmlAttribute("campOn")]
    public int campOn;
    [XmlAttribute("gender")]
    public int gender;
    [XmlAttribute("secondsPlayed")]
    public int secondsPlayed;
    [XmlAttribute("id")]
    public int id;
    /// <summary>
    /// Seconds since the Unix epoch, stamped by saveMeAsCurrent; getSaves sorts on it.
    /// </summary>
    [XmlAttribute("savedAtUTC")]
    public int savedAtUTC;

    [XmlArray("Inventory")]
    [XmlArrayItem("Item")]
    public List<SaveInventoryItem> inventoryItems = new List<SaveInventoryItem>();

    [XmlArray("Camp")]
    [XmlArrayItem("CampObject")]
    public List<SaveCamp> camps = new List<SaveCamp>();

    public void saveScreenShot(Texture2D tex)
    {
        byte[] ba = tex.EncodeToPNG();
        // The passed texture is destroyed once it is encoded, so the caller must not use it
        // afterwards.
        UnityEngine.Object.Destroy(tex);

        File.WriteAllBytes(getSaveScreenshotFilePath(PlayerPrefs.GetInt("SaveFileNumber")), ba);
    }

    public string getPlayTime()
    {
        // Seconds are rounded up to whole minutes before splitting: 3661 s gives 62 min, which is
        // 1 h and 2 min, shown as "1h: 02m".
        int totalMinutes = Mathf.CeilToInt(secondsPlayed / 60f);
        int hours = Mathf.FloorToInt(totalMinutes / 60f);
        int minutes = totalMinutes - hours * 60;
        return hours + "h: " + minutes.ToString("00") + "m";
    }

    /// <summary>
    /// Decoded screenshots shared by every container, keyed by save id.
    /// </summary>
    static Dictionary<int, Texture2D> screenShots = new Dictionary<int, Texture2D>();
    
    public Texture2D getScreenshot(bool useCache)
    {
        if (useCache && screenShots.ContainsKey(id))
        {
            return screenShots[id];
        }
        if (!File.Exists(getSaveScreenshotFilePath(id)))
        {
            return null;
        }
        byte[] data = File.ReadAllBytes(getSaveScreenshotFilePath(id));
        // LoadImage replaces this starting size with the PNG's own size.
        Texture2D saveTex = new Texture2D(160, 80);
        saveTex.LoadImage(data);
        saveTex.Apply();

        // Replaces and destroys any older entry, because Add throws on a duplicate key.
        if(screenShots.ContainsKey(id)){
            UnityEngine.Object.Destroy(screenShots[id]);
            screenShots.Remove(id);
        }
        screenShots.Add(id, saveTex);
        return saveTex;
    }

    public void loadScreenShotInto(Image ivImage)
    {
        // The image stays hidden until a sprite is ready. It remains hidden when the file is
        // missing or no texture loads.
        ivImage.enabled = false;
        // The coroutine runs on the image's component, so its lifetime follows that object.
        ivImage.StartCoroutine(loadScreenshot(ivImage));
    }

    IEnumerator loadScreenshot(Image ivImage)
    {
        string fileName = getSaveScreenshotFilePath(id);
        if (!File.Exists(fileName))
        {
            ivImage.enabled = false;
            yield return null;
        }
        else
        {
            // Reads the PNG asynchronously through a file URL, unlike getScreenshot, which reads
            // the file synchronously.
            WWW w = new WWW("file://" + fileName);
            yield return w;

            Texture2D screenShot = w.texture;
            w.Dispose();
            if (screenShot != null)
            {

                var newSprite = Sprite.Create(screenShot, new Rect(0, 0, screenShot.width, screenShot.height), new Vector2(0.5f, 0.5f));
                ivImage.enabled = true;
                ivImage.sprite = newSprite;
            }
        }
    }

    public SaveCamp getCampId(string campId)
    {
        // Linear search by name; returns the first match, or null if there is none.
        for (int i = 0; i < camps.Count; i++)
        {
            if (camps[i].name == campId)
            {
                return camps[i];
            }
        }
        return null;
    }

    public void addSaveCamp(SaveCamp camp)
    {
        // Every camp with the same name is removed before appending, so names stay unique. The i--
        // revisits the index that the next element shifted into.
        for (int i = 0; i < camps.Count; i++)
        {
            if (camps[i].name == camp.name)
            {
                camps.RemoveAt(i);
                i--;

            }
        }
        camps.Add(camp);
    }

    private static List<SaveContainer> saves;

    public static int getNextSaveFilePath()
    {
        // Takes the number between the prefix and ".xml" in each save file name, then returns the
        // smallest non-negative number not in use: with files 0, 1 and 3 it returns 2.
        List<int> alreadyTaken = new List<int>();
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] info = dir.GetFiles("*.xml");
        foreach (FileInfo f in info)
        {
            if (f.Name.Length > "onmyownsavefile.xml".Length && f.Name.Substring(0, "onmyownsavefile".Length).Equals("onmyownsavefile"))
            {
                // Cutting the prefix from the front and the four characters of ".xml" from the end
                // leaves only the digits, for example "12".
                alreadyTaken.Add(int.Parse(f.Name.Substring("onmyownsavefile".Length, f.Name.Length - 4 - "onmyownsavefile".Length)));
            }
        }
        int next = 0;
        while (alreadyTaken.Contains(next))
        {
            next++;
        }
        return next;
    }

    public static void getAndSetNextSaveFilePath()
    {
        PlayerPrefs.SetInt("SaveFileNumber", getNextSaveFilePath());
    }

    public static List<SaveContainer> getSaves(bool useCache)
    {
        // Returns the cached list without touching the disk; pass false to rescan after saving.
        if (useCache&& saves!=null)
        {
            return saves;
        }
        saves = new List<SaveContainer>();
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] info = dir.GetFiles("*.xml");
        foreach (FileInfo f in info)
        {
            if (f.Name.Length >= "onmyownsavefile".Length && f.Name.Substring(0,"onmyownsavefile".Length).Equals("onmyownsavefile")){
                saves.Add(Load(Application.persistentDataPath + "/" + f.Name));
            }
        }
        // The negated comparison sorts the newest save first.
        saves.Sort((SaveContainer x, SaveContainer y) => -x.savedAtUTC.CompareTo(y.savedAtUTC));
        return saves;
    }
    public static SaveContainer Load(string path)
    {
        // A missing file gives null rather than an exception.
        if (!File.Exists(path))
        {
            return null;
        }
        var serializer = new XmlSerializer(typeof(SaveContainer));
        using (var stream = new FileStream(path, FileMode.Open))
        {
            return serializer.Deserialize(stream) as SaveContainer;
        }
    }

    public static string getCurrentSaveFilePath()
    {
        return getSaveFilePath(PlayerPrefs.GetInt("SaveFileNumber"));
    }

    public static void setCurrentId(int id)
    {
        PlayerPrefs.SetInt("SaveFileNumber",id);
    }

    public static string getSaveFilePath(int id)
    {
        return Application.persistentDataPath + "/onmyownsavefile" + id + ".xml";
    }

    public static string getSaveScreenshotFilePath(int id)
    {
        return Application.persistentDataPath + "/onmyownscreenshotsave" + id + ".png";
    }

    
    public void saveMeAsCurrent()
    {
        // The id and timestamp are set before serializing so that both are written into the file.
        id = PlayerPrefs.GetInt("SaveFileNumber");
        var epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        savedAtUTC = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;

        var serializer = new XmlSerializer(typeof(SaveContainer));
        // FileMode.Create overwrites any existing file for this slot.
        using (var stream = new FileStream(getCurrentSaveFilePath(), FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }

    public static void deleteCurrentSave()
    {
        File.Delete(getCurrentSaveFilePath());
        File.Delete(getSaveScreenshotFilePath(PlayerPrefs.GetInt("SaveFileNumber")));

    }

    public void deleteSelf()
    {
        // Also drops this container from the cached list, so getSaves(true) stops returning it.
        saves.Remove(this);
        File.Delete(getSaveFilePath(id));
        File.Delete(getSaveScreenshotFilePath(id));
    }
}
