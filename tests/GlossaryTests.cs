/*
 * Builds a Dictionary component by hand, with a chosen number of tab buttons that each call
 * SwitchTab with their own index, and checks what it shows. The tests cover the subject and
 * description each tab shows, the active and inactive tab sprites, how ShiftBy clamps at either
 * end, and how Open relabels everything in the current language and hides the disable list. Build
 * runs inside Host.Build and then takes one Host.Step, so the component's start-up code has filled
 * the labels and the first subject before any assertion reads them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class GlossaryTests : SceneTest
{
    static Dictionary Build(int tabs)
    {
        Dictionary dict = null;
        Host.Build(() =>
        {
            MainCamera();
            dict = Add<Dictionary>("Glossary");
            dict.container = Make("Container", dict.transform);
            Transform c = dict.container.transform;
            dict.disable = new[] { Make("Page") };
            dict.tab = new Button[tabs];
            for (int i = 0; i < tabs; i++)
            {
                // Copies the loop index so each closure passes its own tab number; capturing i
                // itself would give every button the value `tabs` after the loop ends.
                int t = i;
                dict.tab[i] = Button("Tab" + i, c, () => dict.SwitchTab(t));
                Add<Text>("Label", dict.tab[i].transform);
            }
            dict.tabActive = new Sprite();
            dict.tabInactive = new Sprite();
            dict.subject = Add<Text>("Subject", c);
            dict.description = Add<Text>("Description", c);
            // Slot 0 is null and slot 1 is the map object, which the test expects to be shown on
            // tab 1 and hidden on the last subject.
            dict.descGO = new[] { null, Make("Map", c) };
            dict.descGO[1].SetActive(false);
            dict.prev = Make("Prev", c);
            dict.next = Make("Next", c);
        });
        Host.Step();
        return dict;
    }

    [Fact]
    public void TabsShowTheirSubjectsAndShiftsClampAtTheEnds()
    {
        Dictionary dict = Build(4);
        Func<int, string> label = i => dict.tab[i].GetComponentInChildren<Text>().text;
        Assert.Equal("Snake charmer", label(0));
        Assert.Equal("Shaman", label(3));
        Assert.Equal("Snake charmer", dict.subject.text);
        Assert.False(dict.prev.activeSelf);
        Assert.True(dict.next.activeSelf);

        dict.tab[1].onClick.Invoke();
        Assert.Equal("India", dict.subject.text);
        Assert.Equal(Story.dictionary["en"]["India"], dict.description.text);
        Assert.Same(dict.tabActive, dict.tab[1].image.sprite);
        Assert.Same(dict.tabInactive, dict.tab[0].image.sprite);
        Assert.True(dict.descGO[1].activeSelf);
        Assert.True(dict.prev.activeSelf && dict.next.activeSelf);

        // A shift of 9 overshoots the four subjects, so it is expected to stop on the last one and
        // hide the next button; -9 likewise stops on the first.
        dict.ShiftBy(9);
        Assert.Equal("Shaman", dict.subject.text);
        Assert.False(dict.next.activeSelf);
        Assert.False(dict.descGO[1].activeSelf);
        dict.ShiftBy(-9);
        Assert.Equal("Snake charmer", dict.subject.text);

        // Changing the language and reopening must relabel the tabs and reset the subject to the
        // first entry in Portuguese.
        Global.language = "pt";
        dict.Open(true);
        Assert.True(dict.container.activeSelf);
        Assert.False(dict.disable[0].activeSelf);
        Assert.Equal("Índia", label(1));
        Assert.Equal("Encantador de serpentes", dict.subject.text);
        Assert.Equal(Story.dictionary["pt"]["Encantador de serpentes"], dict.description.text);
    }

    [Fact]
    public void ATabWithoutASubjectKeepsTheShownOne()
    {
        Dictionary dict = Build(5);
        // There are five tabs, but the first test ends on the fourth subject, so this fifth tab
        // has no subject: the subject and the active sprite both stay on tab 0.
        dict.tab[4].onClick.Invoke();
        Assert.Equal("Snake charmer", dict.subject.text);
        Assert.Same(dict.tabActive, dict.tab[0].image.sprite);
        Assert.NotSame(dict.tabActive, dict.tab[4].image.sprite);
        // Shifting still counts from the kept position, so one step forward from tab 0 lands on
        // India.
        dict.ShiftBy(1);
        Assert.Equal("India", dict.subject.text);
    }
}
