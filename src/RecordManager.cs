/*
 * Stores page recordings as wav files under persistentDataPath/record/<folder>/<page>.wav and
 * plays them back. All path state is static. Root is filled in lazily, Check sets the current
 * folder that Find, Save, Delete and getURI build on, and one shared AudioSource holds the loaded
 * clip. Load compares the requested file with loadedURI and either reuses the clip or starts the
 * LoadAudio coroutine, which reads the file through UnityWebRequest and tracks a busy flag. Clear
 * and errors reset that cache. File errors are logged and turned into false or empty results
 * rather than being thrown.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class RecordManager : MonoBehaviour {
    /// <summary>
    /// Starts empty; each entry point sets it to persistentDataPath/record before first use.
    /// </summary>
    public static string root = "";

    /// <summary>
    /// Static, so the source added to the first instance that loads is shared by all instances and
    /// by Clear.
    /// </summary>
    private static AudioSource playback = null;
    /// <summary>
    /// Folder name set by Check; until then, path building on it fails, and the failure is logged
    /// by the catching methods.
    /// </summary>
    private static string current = null;
    private static bool busy = false;
    private static int lastPage = 0;
    /// <summary>
    /// Path of the clip now held by playback, used by Load to skip rereading the same file.
    /// </summary>
    private static string loadedURI = "";

    /// <summary>Set or Create Folder 'mystory+storyindex'</summary>
    public static bool Check(string name) {

        if (root.Length < 1) {
            root = Path.Combine(Application.persistentDataPath, "record");
        }
        string path = Path.Combine(root, name);

        if (!Directory.Exists(path)) {
            Directory.CreateDirectory(path);
            current = name;
            return false;
        } else {
            current = name;
            return true;
        }
    }

    /// <summary>
    /// Matches only the first character of each folder name against the index text, so only indexes
    /// 0 to 9 can match. For example, index 3 matches "3story". The first match in directory order
    /// wins, and "" means none was found.
    /// </summary>
    public static string FindFolder(int index) {
        string[] directories = List();

        foreach (var s in directories) {
            var name = Path.GetFileName(s);
            if (name[0].ToString() == index.ToString()) {
                return name;
            }
        }
        return "";
    }

    /// <summary> List ${pesistentDataPath}/record/ directories</summary>
    public static string[] List() {

        // A missing root or any other error is logged and returns an empty array.
        try {

            if (root.Length < 1) {
                root = Path.Combine(Application.persistentDataPath, "record");
            }

            return Directory.GetDirectories(root);

        } catch (Exception e) {
            Debug.LogWarningFormat("{0}@RecordManager.List: {1}", e.GetType()
            .Name, e.Message);
        }
        return new string[0];

    }

    /// <summary>TRUE if current folder has record for given page</summary>
    public static bool Find(int page) {

        if (root.Length < 1) {
            root = Path.Combine(Application.persistentDataPath, "record");
        }

        // An unset current folder or a bad path is caught here and reported as false.
        try {

            if (File.Exists(Path.Combine(Path.Combine(root, current), page + ".wav"))) {
                return true;
            }

        } catch (Exception e) {
            Debug.LogWarningFormat("{0}@RecordManager.Find({1}): {2}", e.GetType().Name, page, e.Message);
        }

        return false;

    }

    ///<summary>Find and load an audio file from path into AudioSource</summary>
    IEnumerator LoadAudio(int page, bool play) {

        if (root.Length < 1) {
            root = Path.Combine(Application.persistentDataPath, "record");
        }
        AudioClip clip;

        // The URL of the audio file to download.
        string path = getURI(page);
        // An absolute local path becomes a file URI, which UnityWebRequest can read from disk.
        Uri uri = new Uri(path);

        if (busy) {
            yield return new WaitForSeconds(0.5f);
        }

        // Create a download request to grab the audio clip from a remote web address.
        using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(uri, AudioType.WAV)) {

            busy = true;
            yield return www.SendWebRequest();

            try {

                if (www.isNetworkError) {
                    Debug.LogWarningFormat("RecordManager.LoadAudio({0}): {1}", page, www.error);
                } else {

                    loadedURI = path;

                    if (playback == null) {
                        playback = gameObject.AddComponent<AudioSource>();
                        playback.playOnAwake = false;
                        playback.loop = false;
                    }

                    clip = DownloadHandlerAudioClip.GetContent(www);

                    playback.clip = clip;
                    if (play && Global.dialog) {
                        playback.Play();
                    }
                }

            } catch (Exception e) {
                Debug.LogWarningFormat("{0}@RecordManager.LoadAudio: {1}", e.GetType().Name, e.Message);
                // A failed load drops the cached clip and page, so the next Load or Reload reads
                // the file again.
                playback.clip = null;
                lastPage = 0;
                loadedURI = "";
                busy = false;

            }

            www.Dispose();
            busy = false;
        }
    }

    /// <summary>
    /// String representation of pesistentDataPath/record/
    /// </summary>
    /// <returns>full Path to current persistentDataPath/record</returns>
    public static string getRoot() {
        return Path.Combine(Application.persistentDataPath, "record");
    }

    /// <summary>
    /// Get full URI to a given page
    /// </summary>
    /// <param name="page">The record's page number</param>
    /// <returns>The URI to record of given page</returns>
    public static string getURI(int page) {
        if (root.Length < 1) {
            root = getRoot();
        }

        return Path.Combine(Path.Combine(root, current), page + ".wav");
    }

    /// <summary> Load audio of current folder, for a given page </summary>
    public void Load(int page, bool play = true) {

        if (playback == null) {
            playback = gameObject.AddComponent<AudioSource>();
            playback.playOnAwake = false;
            playback.loop = false;
        }

        // Pages start at 1; page 0 is also the "nothing loaded" value of lastPage.
        if (page < 1) {
            return;
        }

        try {

            if (busy) {
                // Only this instance's coroutines are stopped; the cancelled load never set
                // loadedURI, so the same page is requested again below.
                StopAllCoroutines();
                playback.Stop();
                busy = false;
            }
            lastPage = page;

            // update audio clip
            if (getURI(page) != loadedURI) {
                if (playback.clip != null) {
                    playback.clip = null;
                }

                StartCoroutine(LoadAudio(page, play));
            }
            // no update needed but just play
            else {
                if (play && Global.dialog) {
                    playback.Play();
                }
            }

        } catch (Exception e) {
            Debug.LogWarningFormat("{0}@RecordManager.Load({1}): {2}", e.GetType().Name, page, e.Message);

        }

    }

    /// <summary>Stop any record playing</summary>
    public static void Clear() {
        if (playback != null) {
            playback.Stop();
            playback.clip = null;
        }
        lastPage = 0;
        loadedURI = "";
    }

    /// <summary>reload same record, if any</summary>
    public void Reload() {
        if (lastPage > 0) {
            Load(lastPage);
        }
    }

    /// <summary>
    /// Keeps the clip, so loading the same page again plays it without rereading the file.
    /// </summary>
    public void Silence() {
        if (playback != null && playback.isPlaying) {
            playback.Stop();
        }

    }

    /// <summary>Save given AudioSource to a given page as a wav file</summary>
    /// <returns>whether the save could be made</returns>
    public static bool Save(int page, AudioSource asrc) {

        if (root.Length < 1) {
            root = Path.Combine(Application.persistentDataPath, "record");
        }

        try {
            string file = Path.Combine(Path.Combine(root, current), page + ".wav");
            SavWav.Save(file, asrc.clip);
            Debug.LogFormat("RecordManager.Save({0}): Saved to {1}", page, file);
            return true;
        } catch (Exception e) {
            Debug.LogWarningFormat("{0}@RecordManager.Save({1}): {2}", e.GetType().Name, page, e.Message);
            return false;
        }

    }

    /// <summary>Delete record in given page from corrent folder</summary>
    /// <returns>whether the delete could be made</returns>
    public static bool Delete(int page) {

        if (root.Length < 1) {
            root = Path.Combine(Application.persistentDataPath, "record");
        }
        try {

            var file = Path.Combine(Path.Combine(root, current), page + ".wav");
            File.Delete(file);
            Debug.LogFormat("RecordManager.Delete({0}): Deleted {1}", page, file);
            return true;
        } catch (Exception e) {
            Debug.LogWarningFormat("{0}@RecordManager.Delete({1}): {2}", e.GetType().Name, page, e.Message);
            return false;
        }
    }
    /// <summary>
    /// Removes the folder and everything inside it; a missing folder or a locked file is logged and
    /// gives false.
    /// </summary>
    public static bool DeleteFolder(string folder) {
        if (root.Length < 1) {
            root = Path.Combine(Application.persistentDataPath, "record");
        }

        try {
            Directory.Delete(Path.Combine(root, folder), true);
            Debug.LogFormat("RecordManager.DeleteFolder: Deleted {0}", folder);
            return true;
        } catch (Exception e) {
            Debug.LogWarningFormat("{0}@RecordManager.DeleteFolder({1}): {2}", e.GetType()
            .Name, folder, e.Message);
            return false;
        }
    }
}
