/*
 * Checks how map sections are placed as the player climbs: their spacing, how many stay, that
 * neighbours don't repeat, which area's prefabs appear at which height, and the fixed stack that
 * the testing scene builds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    static MapGeneration Map => Object.FindObjectOfType<MapGeneration>();

    static string[] Sections => Map.currentSections.Select(s => s.name).ToArray();

    [Fact]
    public void SectionsFollowTheClimbWithoutRepeatsAndAtMostThreeStay()
    {
        Start("GameScene");
        Run("wait 0.016");
        // Sections stand 20 apart, the start one at 5 and the next at 25.
        Assert.Equal(new[] { 5f, 25f }, Map.currentSections.Select(s => s.transform.position.y));
        Assert.Equal("Section_Start(Clone)", Sections[0]);

        PutPlayerAt(0, 20);
        Run("wait 0.016");
        Assert.Equal(3, Sections.Length);
        Assert.NotEqual(Sections[1], Sections[2]);

        PutPlayerAt(0, 40);
        Run("wait 0.016");
        // At y 40 the section at 5 is gone and three remain, at 25, 45 and 65.
        Assert.Equal(new[] { 25f, 45f, 65f }, Map.currentSections.Select(s => s.transform.position.y));
        Assert.NotEqual(Sections[1], Sections[2]);
        Assert.Null(GameObject.Find("Section_Start(Clone)"));
    }

    [Fact]
    public void OneFirstAreaPrefabRepeatsInsteadOfHanging()
    {
        Start("GameScene");
        Map.FirstSection.RemoveAll(s => s.name != "Section_F1");
        // With one first-area prefab left, the no-repeat rule cannot be met, so the climb runs on
        // a task with a 5-second limit and an endless loop shows as a failed assert instead of a
        // stuck test.
        var climb = System.Threading.Tasks.Task.Run(() =>
        {
            Run("wait 0.016");
            Climb();
        });
        Assert.True(climb.Wait(5000));
        Assert.Equal(new[] { "Section_Start(Clone)", "Section_F1(Clone)", "Section_F1(Clone)" }, Sections);
    }

    [Fact]
    public void SecondAreaSectionsComeAboveEightHundredAndThirdAboveSixteenHundred()
    {
        Start("GameScene");
        PutPlayerAt(0, 810);
        Run("wait 1");
        Assert.All(Sections, name => Assert.Equal("Section_S1(Clone)", name));

        PutPlayerAt(0, 1610);
        Run("wait 1.5");
        Assert.All(Sections, name => Assert.Equal("Section_T1(Clone)", name));
    }

    [Fact]
    public void TestingSectionsStacksTheSectionsWithTheirData()
    {
        Start("TestingSections");
        Run("wait 0.016");
        var sections = Object.FindObjectOfType<TestingSections>().transform.Cast<Transform>().ToList();
        // The testing scene stacks its sections 30 apart, starting from 0.
        Assert.Equal(new[] { 0f, 30f, 60f, 90f, 120f }, sections.Select(s => s.position.y));
        var data = sections[3].GetComponent<SectionData>();
        Assert.Equal(SectionArea.SecondArea, data.area);
        Assert.Equal(SectionType.medium, data.difficulty);
        Assert.NotEmpty(data.notes);
    }
}
