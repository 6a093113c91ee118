/*
 * Builds an endless vertical level out of section prefabs. Awake adds the prefabs from three
 * Resources folders to the area pools, places startSection at (0, 5) and advances currentPosition
 * by difference. Each frame Update compares the player's height with posNeeded. When the player
 * passes it, Update picks the area from the height, raises posNeeded by difference.y and spawns a
 * section at currentPosition, which then advances again. Only the newest three sections are kept
 * alive. Start needs the PlayerMovement singleton to exist already.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

public class MapGeneration : MMSingleton<MapGeneration>
{
    
    public List<GameObject> currentSections;
    public Vector2 difference;
    public GameObject startSection;
    public List<GameObject> FirstSection;
    public List<GameObject> SecondSection;
    public List<GameObject> ThirdSection;
    private int currentArea;
    public Vector2 currentPosition;
    private GameObject player;
    private float posNeeded;
    private GameObject previousSection = null;

    protected override void Awake()
    {
        base.Awake();
        currentArea = 1;

        Object[] firstAreaSections = Resources.LoadAll("Sections/FirstArea", typeof(GameObject));
        Object[] secondAreaSections = Resources.LoadAll("Sections/SecondArea", typeof(GameObject));
        Object[] thirdAreaSections = Resources.LoadAll("Sections/ThirdArea", typeof(GameObject));

        // Loaded prefabs are appended, so entries assigned in the inspector stay in the pools
        // alongside them.
        foreach(Object o in firstAreaSections)
        {
            FirstSection.Add(o as GameObject);
        }
        foreach (Object o in secondAreaSections)
        {
            SecondSection.Add(o as GameObject);
        }
        foreach (Object o in thirdAreaSections)
        {
            ThirdSection.Add(o as GameObject);
        }

        // With posNeeded at -1 the first random section spawns on the first frame. With
        // difference.y = 20, the following requests come as the player passes 19, 39, 59 and so
        // on.
        posNeeded = -1;
        currentPosition = new Vector2(0, 5);
        
        GenerateStartSection();
    }

    public void Start()
    {
        player = PlayerMovement.Instance.gameObject;
    }

    // Activates a new section when the player is getting close to the edge of the generated sections
    public void Update()
    {
        // This is an if, not a loop, so at most one section is added per frame even if the player
        // jumps past several thresholds.
        if ( player.transform.position.y > posNeeded)
        {
            // The area is only ever raised here: below 800 it keeps its current value, so falling
            // back does not return to an earlier pool.
            if (player.transform.position.y >= 1600) // Situate depending on which area
            {
                currentArea = 3;
            }
            else if (player.transform.position.y >= 800)
            {
                currentArea = 2;
            }

            posNeeded += difference.y;
            GenerateNextSection();
        }
    }

    public void GenerateStartSection()
    {
        var section = Instantiate(startSection, currentPosition, Quaternion.identity);
        currentSections.Add(section);
        currentPosition += difference;
    }
    
    public void GenerateNextSection()
    {
        GameObject section;

        bool foundNewSection = false;

        if (currentArea == 1)
        {
            // Rerolls until the pick differs from the last first-area section, unless the pool
            // holds only one prefab.
            while(!foundNewSection)
            {
                // The integer Random.Range excludes its upper bound, so the index is always valid
                // for a non-empty pool.
                int randomSection_i = Random.Range(0, FirstSection.Count);

                // The check compares prefab references, not spawned instances, so the same prefab
                // never appears twice in a row.
                if(FirstSection[randomSection_i] != previousSection || FirstSection.Count == 1)
                {
                    foundNewSection = true;
                    previousSection = FirstSection[randomSection_i];
                    section = Instantiate(FirstSection[randomSection_i], currentPosition, Quaternion.identity);
                    currentSections.Add(section);
                }
            }
        }
        else if (currentArea == 2)
        {
            // The second and third areas pick freely, so the same prefab can repeat.
            var i = Random.Range(0, SecondSection.Count);
            section = Instantiate(SecondSection[i], currentPosition, Quaternion.identity);
            currentSections.Add(section);
        }
        else if (currentArea == 3)
        {
            var i = Random.Range(0, ThirdSection.Count);
            section = Instantiate(ThirdSection[i], currentPosition, Quaternion.identity);
            currentSections.Add(section);
        }
        else
        {
            Debug.LogError("INVALID SECTION IN GenerateNextSection");
            return;
        }

        // Trimming runs after the add: a fourth section pushes the count to 4, and the oldest one
        // is removed to leave 3, the start section included.
        DeleteOldSection();
        currentPosition += difference;

    }

    //delete the oldest, if there are more than 3 sections
    void DeleteOldSection()
    {
        if(currentSections.Count > 3)
        {
            // Destroy takes effect at the end of the frame, while RemoveAt drops the list entry at
            // once.
            Destroy(currentSections[0]);
            currentSections.RemoveAt(0);
        }
    }
    
}
