/*
 * Holds designer notes, an area and a difficulty for a section prefab.
 */
using UnityEngine;

public class SectionData : MonoBehaviour
{
    [TextArea(3, 10)]
    public string notes;

    public SectionArea area;
    public SectionType difficulty;

}
