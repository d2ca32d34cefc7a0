/*
 * Drives the plant-viewer scene by command strings and checks AssetBundleManager, UIManager and
 * the scene objects. The checks cover the start-up bundles, plants loaded from bundles and placed
 * under zhongyao, key-driven scene switches, the introduction text and its scrollbar, the
 * screenshot file, touch and gyro turning, the camera feed and the calls sent to Android. A shown
 * plant is found by the name the Instantiate stub gives it: its number followed by "(Clone)".
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlantViewerTests : SceneTest
{
    static AssetBundleManager Manager { get { return AssetBundleManager._instance; } }
    static UIManager UI { get { return UIManager._instance; } }

    /// <summary>
    /// The lookup follows a 1.2 s wait; a plant with no bundle yields null.
    /// </summary>
    static GameObject ShowPlant(string number)
    {
        Run("send AssetBundleManager ShowPlant " + number, "wait 1.2");
        return Find(number + "(Clone)");
    }

    [Fact]
    public void StartUpLoadsTheSceneBundlesAndEntersScene2()
    {
        Assert.True(File.Exists(dataPath + "/startcamera.assetbundle"));
        Assert.True(File.Exists(dataPath + "/scene1allobj.assetbundle"));
        Assert.Equal("scene2Obj", Find("scene1AllObj(Clone)").transform.parent.name);
        // Compared with == so that a destroyed camera counts as null through Object's overload.
        // Assert.Null tests the bare reference and would fail on a destroyed one.
        Assert.True(Manager.StartCamera == null);
        Assert.NotNull(Find("MainCamera"));
        Assert.Null(Find("Camera"));
        Assert.NotNull(Find("LightEffectObj"));
        Assert.False(Manager.lights[0].activeSelf || Manager.lights[1].activeSelf);
        Assert.True(Sent("EnterScene2(102)"));
        Assert.True(Sent("getWindow().addFlags(67108864)"));
    }

    [Fact]
    public void ShowPlantPlacesItUnderZhongyaoWithMobileMaterials()
    {
        GameObject plant = ShowPlant("74");
        Assert.Equal("zhongyao", plant.transform.parent.name);
        Near(Vector3.zero, plant.transform.localPosition);
        Near(Vector3.zero, plant.transform.localEulerAngles);
        Near(new Vector3(2.5f, 2.5f, 2.5f), plant.transform.localScale);
        Assert.NotNull(plant.GetComponent<scaleAndRotate>());
        Material leaf = plant.transform.Find("stem/leaf").GetComponent<MeshRenderer>().material;
        Assert.Equal("Mobile/VertexLit", leaf.shader.name);
        // The stub renderer's first texture is named after its object, so "leaf" here shows the
        // texture was kept across the change of shader.
        Assert.Equal("leaf", leaf.GetTexture("_MainTex").name);
        Assert.Equal("Mobile/VertexLit", plant.transform.Find("flower/petal").GetComponent<MeshRenderer>().material.shader.name);
    }

    [Fact]
    public void APlantWithNoBundleShowsThePrompt()
    {
        Assert.Null(ShowPlant("3"));
        Assert.True(Manager.UI_Prompt.activeSelf);
        Assert.DoesNotContain(Host.Lines, line => line.Contains("Exception"));
    }

    [Fact]
    public void DestroyPlantRemovesItThePromptAndTheBundleFiles()
    {
        // Plant 3 raises the prompt first. The two files written next check that key F deletes
        // everything in dataPath except the screenshot, list.txt included.
        ShowPlant("3");
        ShowPlant("74");
        File.WriteAllText(dataPath + "/list.txt", "");
        File.WriteAllText(dataPath + "/ScreenShot.jpg", "");
        Run("key F");
        Assert.Null(Find("74(Clone)"));
        Assert.False(Manager.UI_Prompt.activeSelf);
        Assert.Equal(new[] { dataPath + "/ScreenShot.jpg" }, Directory.GetFiles(dataPath));
    }

    [Fact]
    public void RestoreZhongyaoPutsBackThePlacedPose()
    {
        GameObject plant = ShowPlant("74");
        // Key G must undo both the drag and the pinch, giving identity rotation to two decimals
        // and the placed scale of 2.5.
        Run("drag 540 400 20 20", "pinch 100 300", "key G");
        Assert.Equal(0, Quaternion.Angle(Quaternion.identity, plant.transform.rotation), 2);
        Near(new Vector3(2.5f, 2.5f, 2.5f), plant.transform.localScale);
    }

    [Fact]
    public void KeysSwitchBetweenTheScenes()
    {
        Run("key Q");
        Assert.Equal(1, Manager.sceneState);
        Assert.True(Manager.scene1Obj.activeSelf && !Manager.scene2Obj.activeSelf);
        Run("key E", "wait 1.2");
        Assert.True(Manager.scene2Obj.activeSelf && !Manager.scene1Obj.activeSelf);
        Assert.NotNull(Find("2(Clone)"));
        Run("key Q", "key W", "wait 0.5");
        Assert.Equal(2, Manager.scene2Obj.transform.childCount);
        Run("key Q", "send AssetBundleManager EnterGameScene2_Func");
        Assert.Equal(2, Manager.sceneState);
        Assert.True(Manager.scene2Obj.activeSelf && !Manager.scene1Obj.activeSelf);
    }

    [Fact]
    public void SpaceInScene1ResetsBothScrollLists()
    {
        Run("key Q", "key Space");
        Near(Vector3.zero, Manager.scrollRect1.content.localPosition);
        Near(Vector3.zero, Manager.scrollRect2.content.localPosition);
    }

    [Fact]
    public void IntroduceTextShowsTheScrollbarOnlyWhenLong()
    {
        Run("key H");
        Assert.True(UI.scrbarImage.enabled && UI.HandleImage.enabled && UI.TextImage.enabled);
        // Key H shows the long text, so all three images are on and the bar rests at 1. The short
        // text below fits, which hides the bar and sets it to 0.
        Assert.Equal(1, UI.scrbar.value);
        // The Text stub counts each of these ten characters as one fontSize wide; at its defaults
        // of 14 and 160 they take 140, which is one line of height 14.
        Run("send UIManager ShowIntroduceText 人参为多年生草本植物");
        Assert.False(UI.scrbarImage.enabled || UI.HandleImage.enabled);
        Assert.Equal(0, UI.scrbar.value);
        Run("key J");
        Assert.Equal("", UI.showTextObj.GetComponent<Text>().text);
        Assert.False(UI.scrbarImage.enabled || UI.HandleImage.enabled || UI.TextImage.enabled);
    }

    [Fact]
    public void BottomButtonsTellAndroid()
    {
        ShowPlant("74");
        Run("send UIManager touchButton1");
        Assert.Null(Find("74(Clone)"));
        // touchButton1 removes the plant at once but reports to Android only after the 0.1 s wait.
        // touchButton4 behaves likewise, while touchButton5 reports within its own command.
        Assert.False(Sent("GetClickButtonState(1)"));
        Run("wait 0.1");
        Assert.True(Sent("GetClickButtonState(1)"));
        Run("send UIManager touchButton4");
        Assert.False(Sent("GetClickButtonState(4)"));
        Run("wait 0.1", "send UIManager touchButton3");
        Assert.True(Sent("GetClickButtonState(4)") && Sent("GetClickButtonState(3)") && UI.scrbarImage.enabled);
        Run("send UIManager touchButton5");
        Assert.True(Sent("GetClickButtonState(5)"));
        // With isTest set, touchButton2 has sent nothing by the time its command returns.
        Manager.isTest = true;
        Run("send UIManager touchButton2");
        Assert.False(Sent("GetClickButtonState(2)"));
    }

    [Fact]
    public void ButtonImageSwapsOnceTheTextShows()
    {
        Image image = Find("Button1").GetComponent<Image>();
        Run("send Button1 ChangeImage");
        Assert.Equal("Button1_normal", image.sprite.name);
        Run("key H", "frames 1");
        Assert.Equal("Button1_pressed", image.sprite.name);
        Run("send Button1 ResumeImage");
        Assert.Equal("Button1_normal", image.sprite.name);
    }

    [Fact]
    public void ScreenshotWritesAJpegOfTheScreen()
    {
        Run("key K");
        byte[] jpg = File.ReadAllBytes(dataPath + "/ScreenShot.jpg");
        // Walks the JPEG segments from just after the start marker. At each 0xFF byte the next
        // byte is the marker, followed by a big-endian length that counts itself, so each step
        // moves 2 + length bytes. SOF0 (0xC0) holds precision, then height, then width, so the
        // image is 1920 high and 1080 wide.
        int sof = 2;
        while (jpg[sof + 1] != 0xC0)
        {
            sof += 2 + (jpg[sof + 2] << 8 | jpg[sof + 3]);
        }
        Assert.Equal(1920, jpg[sof + 5] << 8 | jpg[sof + 6]);
        Assert.Equal(1080, jpg[sof + 7] << 8 | jpg[sof + 8]);
        Assert.True(Sent("EnterScene2(103)"));
    }

    [Fact]
    public void DragTurnsAndPinchScalesThePlant()
    {
        GameObject plant = ShowPlant("74");
        Run("drag 540 400 0 10");
        // A drag of 10 along y tilts the plant 5 degrees about x. The drag at y 1500 changes
        // nothing, and the x-drag then adds −5 degrees about world y on top of the tilt.
        Assert.Equal(0, Quaternion.Angle(Quaternion.Euler(5, 0, 0), plant.transform.rotation), 2);
        Run("drag 540 1500 0 10", "drag 540 400 10 0");
        Assert.Equal(0, Quaternion.Angle(Quaternion.Euler(0, -5, 0) * Quaternion.Euler(5, 0, 0), plant.transform.rotation), 2);
        Assert.Equal(0, plant.GetComponent<scaleAndRotate>().touchState);
        Run("pinch 100 300");
        // touchState is 0 after the one-finger drags and 2 after the pinch. Pinching from 100 to
        // 300 takes the scale from 2.5 to 2.7, and a wider pinch leaves it there.
        Assert.Equal(2, plant.GetComponent<scaleAndRotate>().touchState);
        Near(new Vector3(2.7f, 2.7f, 2.7f), plant.transform.localScale);
        Run("pinch 100 1000");
        Near(new Vector3(2.7f, 2.7f, 2.7f), plant.transform.localScale);
    }

    [Fact]
    public void GyroYawTurnsZhongyaoOnlyWhileNoFingerIsDown()
    {
        Transform zhongyao = Find("zhongyao").transform;
        // A yaw of 30 turns zhongyao to 330, that is −30 degrees about y. Below, with a finger
        // held down for a frame, a yaw of 60 leaves it at 330.
        Run("gyro 0 0 30");
        Assert.Equal(330, zhongyao.eulerAngles.y, 2);
        ShowPlant("74");
        Input.touches = new[] { new Touch { position = new Vector2(540, 400), phase = TouchPhase.Moved } };
        Host.Frame();
        Run("gyro 0 0 60");
        Assert.Equal(330, zhongyao.eulerAngles.y, 2);
    }

    [Fact]
    public void CameraFeedPlaysStopsAndNeedsPermission()
    {
        RawImage image = Find("WebCamTextureAR").GetComponent<RawImage>();
        WebCamTexture feed = (WebCamTexture)image.texture;
        Assert.True(feed.isPlaying);
        Run("send WebCamTextureAR StopCamera");
        Assert.False(feed.isPlaying);
        Run("deny", "send WebCamTextureAR OpenCamera");
        Assert.Same(feed, image.texture);
        Assert.False(feed.isPlaying);
        Run("deny");
        // Added while its object is active, so the Object stub wakes the component at once. After
        // a frame with permission denied, StopCamera must not log an exception.
        new GameObject("deniedCamera").AddComponent<WebCamTextureAR>();
        Run("frames 1", "send deniedCamera StopCamera");
        Assert.DoesNotContain(Host.Lines, line => line.Contains("Exception"));
    }

    [Fact]
    public void ClickOrTapOnButtonBGTogglesTheIntroText()
    {
        GameObject introduce = Find("introduce");
        GameObject text = introduce.transform.Find("button/Text").gameObject;
        Run("click 540 1459");
        Assert.True(text.activeSelf);
        // A click away from the button leaves the text shown; the tap on the button below hides
        // it.
        Run("click 100 100");
        Assert.True(text.activeSelf);
        Run("tap 540 1459");
        Assert.False(text.activeSelf);
        // With the parent turned 30 degrees about z, one frame later the button's world angles are
        // back at zero.
        introduce.transform.eulerAngles = new Vector3(0, 0, 30);
        Run("frames 1");
        Near(Vector3.zero, introduce.transform.Find("button").eulerAngles);
    }

    [Fact]
    public void HaloSpinsAboutItsForwardAxisBothWays()
    {
        Transform halo = Find("halo").transform;
        float z = halo.eulerAngles.z;
        Run("wait 1");
        // The halo turns +5 degrees a second, so z is z+5 after one second. With isShunshizhen
        // set, two seconds at −5 give z+5−10 = z−5.
        Assert.Equal(z + 5, halo.eulerAngles.z, 2);
        halo.GetComponent<rotateSelf>().isShunshizhen = true;
        Run("wait 2");
        Assert.Equal(z - 5, halo.eulerAngles.z, 2);
    }

    [Fact]
    public void StatusBarStateGoesToTheWindowOnAndroidOnly()
    {
        AppStatusBar._instance.ChangeBarStatus(AndroidStatusBar.States.Visible);
        Assert.Equal(AndroidStatusBar.States.Visible, AndroidStatusBar.statusBarState);
        Assert.True(Sent("getWindow().clearFlags(67108864)"));
        // Off Android the state stays Visible and nothing is sent, so Host.Lines stays empty.
        Application.platform = RuntimePlatform.WindowsEditor;
        Host.Lines.Clear();
        AppStatusBar._instance.ChangeBarStatus(AndroidStatusBar.States.scene2);
        Assert.Equal(AndroidStatusBar.States.Visible, AndroidStatusBar.statusBarState);
        Assert.Empty(Host.Lines);
    }

    [Fact]
    public void Md5IsThe32LowercaseHexDigitsOfTheFile()
    {
        File.WriteAllText(dataPath + "/abc.txt", "abc");
        // WriteAllText writes UTF-8 without a byte-order mark, so the file holds exactly the three
        // bytes that are hashed.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HotUpdateModel.Helps.GetMD5Values(dataPath + "/abc.txt"));
    }
}
