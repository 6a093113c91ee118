/*
 * Places its direct children in world space at x 0 and y 0, 30, 60 and so on.
 */
using UnityEngine;

public class TestingSections : MonoBehaviour
{
    int curPos;
    void Start()
    {
        curPos = 0;
        foreach (Transform child in transform) {
            child.transform.position = new Vector3(0, 0 + curPos);
            curPos += 30;
        }
    }
}
