/*
 * Drives Record in record mode with a microphone fed a one-second clip of a repeating ramp.
 * RecordPage builds Home's Global, turns record mode on and checks the 1Story folder, then
 * VisitPage builds the Record panel with its buttons, labels, sprites and AudioMaster for page 1.
 * The tests cover recording, listening, saving to record/1Story/1.wav, deleting, stopping at the
 * limit, and loading a saved file on a later visit, where AudioMaster toggles the playback and a
 * manager reload does not restart it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class RecordTests : SceneTest
{
    /// <summary>
    /// Samples per second for the microphone clip and for every expected size below.
    /// </summary>
    const int Rate = 48000;
    AudioClip heard;

    /// <summary>Home's Global, then a page in record mode with its Record panel and AudioMaster.</summary>
    Record RecordPage(int limit = 60)
    {
        heard = AudioClip.Create("voice", Rate, 1, Rate, false);
        var voice = new float[Rate];
        // A ramp from 0.00 to 0.99 that repeats every 100 samples, so sample 57 of any block reads
        // 0.57; the first test checks this at Rate + 57.
        for (int i = 0; i < voice.Length; i++) voice[i] = (i % 100) / 100f;
        heard.SetData(voice, 0);
        Host.Microphone(true, heard);
        Host.Build(() => MakeGlobal());
        Host.Step();
        // Record mode and the 1Story check come before VisitPage, which builds the panel for page
        // 1.
        Global.record = true;
        RecordManager.Check("1Story");
        return VisitPage(limit);
    }

    static Record VisitPage(int limit = 60)
    {
        Record record = null;
        Host.Build(() =>
        {
            MainCamera();
            record = Add<Record>("Record");
            record.page = 1;
            record.limit = limit;
            record.button = Make("RecordButton", record.transform, typeof(Image), typeof(Button));
            record.image = record.button.GetComponent<Image>();
            record.options = Make("Options", record.transform);
            record.labels = new[] { Add<Text>("Listen"), Add<Text>("Delete"), Add<Text>("Save") };
            record.chapterSelection = Make("Chapters");
            record.audioMaster = AudioMaster(Music(), null);
            record.recOn = new Sprite();
            record.recOff = new Sprite();
            record.playButton = Add<Image>("Play");
            record.playOn = new Sprite();
            record.playOff = new Sprite();
            record.saveButton = Button("SaveButton", record.transform, record.Save);
            record.saveText = Button("SaveText", record.transform, record.Save);
            record.background = Make("Background");
            record.disable = new[] { Make("Navigation") };
        });
        Host.Step();
        return record;
    }

    /// <summary>
    /// The file the panel is expected to write for page 1 of 1Story under dataPath.
    /// </summary>
    string PagePath { get { return Path.Combine(dataPath, "record", "1Story", "1.wav"); } }

    [Fact]
    public void RecordStopListenSaveAndDeleteOnAPageWithoutAFile()
    {
        Record record = RecordPage();
        Assert.True(record.button.activeSelf);
        Assert.False(record.audioMaster.gameObject.activeSelf);
        Assert.Equal("Save this recording", record.labels[2].text);

        // NextPhase first starts recording, then stops it, shows the options and pauses the game.
        record.NextPhase();
        Assert.Same(record.recOn, record.image.sprite);
        Host.Run(2f);
        record.NextPhase();
        Assert.Same(record.recOff, record.image.sprite);
        Assert.False(Microphone.IsRecording(null));
        Assert.True(record.options.activeSelf);
        Assert.True(Global.pause);
        // Two seconds at 48000 Hz gives 96000 samples, and the repeating ramp makes sample Rate +
        // 57 equal 0.57.
        AudioClip clip = Source(record).clip;
        Assert.Equal(2 * Rate, clip.samples);
        var data = new float[clip.samples];
        clip.GetData(data, 0);
        Assert.Equal(0.57f, data[Rate + 57], 5);

        record.StartPlay();
        Assert.Same(record.playOn, record.playButton.sprite);
        Host.Run(2.2f);
        Assert.Same(record.playOff, record.playButton.sprite);

        record.saveButton.onClick.Invoke();
        Assert.True(File.Exists(PagePath));
        // A 44-byte WAV header plus 2 bytes per sample for 2 s of mono: 44 + 2 * 2 * 48000 =
        // 192044 bytes.
        Assert.Equal(44 + 2 * 2 * Rate, new FileInfo(PagePath).Length);
        Assert.False(record.options.activeSelf);
        Assert.False(Global.pause);

        // Delete removes the file and the clip and makes Save clickable again.
        record.Delete();
        Assert.False(File.Exists(PagePath));
        Assert.Null(Source(record).clip);
        Assert.True(record.saveButton.interactable);
    }

    [Fact]
    public void RecordingEndsAtTheLimit()
    {
        Record record = RecordPage(4);
        record.NextPhase();
        // Recording still runs at 3.9 s and has stopped by 4.1 s, keeping exactly 4 * 48000
        // samples for the limit of 4.
        Host.Run(3.9f, 0.03f);
        Assert.True(Microphone.IsRecording(null));
        Host.Run(0.2f, 0.03f);
        Assert.False(Microphone.IsRecording(null));
        Assert.Same(record.recOff, record.image.sprite);
        Assert.Equal(4 * Rate, Source(record).clip.samples);
    }

    [Fact]
    public void ASavedRecordingIsLoadedAndPlayedOnTheNextVisitAndThePanelSilencesOrReloadsIt()
    {
        Record record = RecordPage();
        record.NextPhase();
        Host.Run(0.5f);
        record.NextPhase();
        AudioClip recorded = Source(record).clip;
        var samples = new float[recorded.samples];
        recorded.GetData(samples, 0);
        record.Save();

        // Loading another scene and then building the panel again acts as the next visit to the
        // page.
        SceneManager.LoadScene("Page2");
        Host.Step();
        record = VisitPage();
        Host.Step();
        // With a saved file, the record button hides, AudioMaster shows, Save is disabled and the
        // loaded clip plays.
        Assert.False(record.button.activeSelf);
        Assert.True(record.audioMaster.gameObject.activeSelf);
        Assert.False(record.saveButton.interactable);
        AudioSource playback = System.Array.Find(record.GetComponents<AudioSource>(), s => s.clip != null);
        Assert.True(playback.isPlaying);
        var loaded = new float[playback.clip.samples];
        playback.clip.GetData(loaded, 0);
        Assert.Equal(samples.Length, loaded.Length);
        // Every 97th sample must match to 3 decimals after the round trip through the 2-byte
        // samples of the file.
        for (int i = 0; i < samples.Length; i += 97) Assert.Equal(samples[i], loaded[i], 3);

        // ToggleNarration stops the recorded playback, and a second call starts it again.
        record.audioMaster.ToggleNarration();
        Assert.False(playback.isPlaying);
        record.audioMaster.ToggleNarration();
        Assert.True(playback.isPlaying);

        playback.Stop();
        // Load(1, false) after a manual stop leaves the playback stopped.
        record.GetComponent<RecordManager>().Load(1, false);
        Assert.False(playback.isPlaying);
    }
}
