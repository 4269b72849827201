/*
 * These tests check the program's start and its shared services. They cover the scene waking
 * without logged errors, the partner search link per language, the loading spinner tied to a count
 * of running tasks, user data kept in PlayerPrefs, and debug logging switched on at run time. They
 * also cover labels and number parsing by language, a toggle sprite, and pointer checks over the
 * menu. Most tests run inside a Session and use typed actions or the singletons directly; the user
 * data test works on the prefs file alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartWakesTheSceneWithoutErrors()
    {
        using (Session session = new Session())
        {
            // "show" prints the state of the objects under the path, so the test checks for
            // "PartnerSearch on".
            string shown = session.Run("show Canvas/StartMenu");

            Assert.DoesNotContain("Error", session.Output);
            Assert.DoesNotContain("Exception", session.Output);
            Assert.Contains("PartnerSearch on", shown);
            // No item of the menus is active right after start.
            Assert.DoesNotContain("Item0 on", session.Run("show Canvas/Menus"));
            Assert.NotNull(ProjectController.Instance);
            Assert.NotNull(LanguageController.Instance);
            Assert.NotNull(CoroutineHandler.Instance);
        }
    }

    [Fact]
    public void PartnerSearchOpensTheServiceAddressOfTheLanguage()
    {
        using (Session session = new Session())
        {
            Assert.Contains("OpenURL http://localhost:8080/partner-search/en", session.Run("click Canvas/StartMenu/PartnerSearch"));

            // Changing actualLng alone changes the language part of the opened address, from en to
            // fr for index 2.
            LanguageController.Instance.actualLng = 2;
            Assert.Contains("OpenURL http://localhost:8080/partner-search/fr", session.Run("click Canvas/StartMenu/PartnerSearch"));
        }
    }

    [Fact]
    public void LoadingIsShownWhileATaskRuns()
    {
        using (Session session = new Session())
        {
            GameObject loading = Player.Find("Canvas/Loading");
            byte[] read = null;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "languages.json");

            var task = AsyncLoader.GetBytesAsync(new Uri(file).AbsoluteUri, "GET", bytes => read = bytes);
            // The spinner is shown as soon as the task starts.
            Assert.True(loading.activeSelf);
            // A second task keeps the spinner running for a few frames, however fast the file is read.
            ProjectController.Instance.AddTask();
            session.Run("frames 3");
            // The fill is read mid-run; it must lie strictly between 0 and 1.
            float fill = loading.GetComponent<Image>().fillAmount;
            ProjectController.Instance.RemoveTask();
            void RunToEnd()
            {
                // The loop waits at most 500 frames, each after a 2 ms sleep. The last frame after
                // it lets the completion and the spinner's hiding take effect.
                for (int i = 0; i < 500 && !task.IsCompleted; i++)
                {
                    Thread.Sleep(2);
                    session.Run("frames 1");
                }
                session.Run("frames 1");
            }
            RunToEnd();

            Assert.True(task.IsCompleted);
            Assert.True(fill > 0 && fill < 1);
            Assert.Equal(File.ReadAllBytes(file), read);
            Assert.False(loading.activeSelf);

            // A callback that throws still ends its task.
            task = AsyncLoader.GetBytesAsync(new Uri(file).AbsoluteUri, "GET", bytes => throw new InvalidDataException());
            RunToEnd();
            // The throwing callback faults the task but still ends its part in the task count, so
            // the spinner hides.
            Assert.True(task.IsFaulted);
            Assert.False(loading.activeSelf);
        }
    }

    [Fact]
    public void LoadingStaysUntilTheLastTaskIsRemoved()
    {
        using (Session session = new Session())
        {
            GameObject loading = Player.Find("Canvas/Loading");

            // A RemoveTask with no task running leaves no deficit. Two adds and one remove keep
            // the spinner, and the second remove hides it.
            ProjectController.Instance.RemoveTask();
            ProjectController.Instance.AddTask();
            ProjectController.Instance.AddTask();
            ProjectController.Instance.RemoveTask();
            Assert.True(loading.activeSelf);

            ProjectController.Instance.RemoveTask();
            Assert.False(loading.activeSelf);
        }
    }

    [Fact]
    public void UserDataIsKeptInThePlayerPrefs()
    {
        // Deleting the prefs file starts the test from no stored user data; this test runs without
        // a Session.
        File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));

        Assert.Throws<InvalidOperationException>(() => UserData.GetUserName());
        Assert.False(UserData.IsUserDataExisting());

        UserData.SetUserName("Anna");
        UserData.SetUserId(42);
        UserData.SetUserEmailAdress("anna@example.org");
        // Name, id and email are not enough; only once the password is also set does
        // IsUserDataExisting return true.
        Assert.False(UserData.IsUserDataExisting());
        UserData.SetUserPassword("secret");

        Assert.True(UserData.IsUserDataExisting());
        Assert.Equal("Anna", UserData.GetUserName());
        Assert.Equal(42, UserData.GetUserId());
        Assert.Equal("anna@example.org", UserData.GetUserEmailAddress());
        Assert.Equal("secret", UserData.GetUserPassword());
    }

    [Fact]
    public void DebugToolsLogWhatTheyFindOnceActivated()
    {
        using (Session session = new Session())
        {
            // Without activation, 200 frames log nothing about shaders.
            Assert.DoesNotContain("materials using shader", session.Run("frames 200"));

            // Once DebugTools is made active, 101 frames are enough for its shader report to
            // appear.
            string log = session.Run("active DebugTools on", "frames 101");

            Assert.Contains("Found 1 materials using shader Shader/Triplanar/Lightmapping", log);
            Assert.Contains("Ground is using the target material.\nParent: Stage", log);
        }
    }

    [Fact]
    public void LabelsFollowTheLanguage()
    {
        using (Session session = new Session())
        {
            Text label = session.Get<Text>("Canvas/StartMenu/PartnerSearch");
            Assert.Equal("Find a dealer", label.text);

            LanguageController.Instance.actualLng = 1;
            LanguageController.Instance.Refresh();
            Assert.Equal("Händlersuche", label.text);
            List<int> clamped = new List<int>();
            // In language 1 the text "1500,0" reads as 1500, inside 1000 to 2000, so no id is
            // added to the clamped list.
            Assert.Equal(1500, TerrazzaController.Instance.ProcessAndClampStringValue(new Vector3Int(1000, 2000, 0), "1500,0", 7, clamped));
            Assert.Empty(clamped);

            // Once its entry is removed, the label keeps its German text through later refreshes.
            LanguageController.Instance.RemoveEntry(label.GetComponent<LanguageEntry>());
            LanguageController.Instance.actualLng = 3;
            LanguageController.Instance.Refresh();
            Assert.Equal("Händlersuche", label.text);

            LanguageController.Instance.actualLng = 0;
            // In language 0 the same text does not read as 1500. The result is the lower end 1000,
            // and the id 7 is added to the list.
            Assert.Equal(1000, TerrazzaController.Instance.ProcessAndClampStringValue(new Vector3Int(1000, 2000, 0), "1500,0", 7, clamped));
            Assert.Equal(new[] { 7 }, clamped);

            label.GetComponent<LanguageEntry>().key = "noSuchKey";
            LanguageController.Instance.AddEntry(label.GetComponent<LanguageEntry>());
            // A key that no entry matches shows as the key itself.
            Assert.Equal("noSuchKey", label.text);
        }
    }

    [Fact]
    public void ToggleGraphicSwapsItsSprite()
    {
        using (Session session = new Session())
        {
            Image checkMark = session.Get<Image>("Canvas/ToggleGraphic/CheckMark");

            session.Run("click Canvas/ToggleGraphic");
            // The first click sets the check mark to the Delete sprite, and toggling on gives Add.
            Assert.Equal("Delete", checkMark.sprite.name);

            session.Run("toggle Canvas/ToggleGraphic on");
            Assert.Equal("Add", checkMark.sprite.name);
        }
    }

    [Fact]
    public void PointerOverTheMenuIsNoValidScenePointer()
    {
        using (Session session = new Session())
        {
            session.Run("pointer 300 540");
            // A pointer over the start menu is not a valid scene pointer; hiding the menu makes
            // the same point valid.
            Assert.False(PointerManager.Instance.isValidPointer);

            session.Run("active Canvas/StartMenu off");
            Assert.True(PointerManager.Instance.isValidPointer);
        }
    }
}
