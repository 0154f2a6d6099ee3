/*
 * Lays out one 90-unit track section from the codes in obstableArray, one slot per code, each slot
 * a tenth of the section apart. The first Generate calls Batch, which pulls pool objects by code
 * and records them in obstacleList in creation order. Later calls use ReBatch, which walks the
 * same codes and moves the recorded objects back into their slots instead of fetching new ones.
 * Complete hides the section and sets isCompleted for the scroller.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSection : MonoBehaviour
{
    public int[] obstableArray;

    List<Transform> obstacleList = new List<Transform>();

    Transform cacheTransform;
    Transform Right;

    GameObject obj;
    Vector3 pos;

    float sectionSize = 90f;
    float padding;
    float startZ;
    int cnt;
    int index;

    public bool isReUse;
    public bool isCompleted;

    void Awake()
    {
        // With sectionSize 90, padding is 9 and the slot origin startZ is -45, so slot z runs -45,
        // -36, -27 and so on across the section.
        padding = sectionSize*0.1f;
        startZ = -(sectionSize*0.5f);

        Right = transform.FindChild("Right");
        cacheTransform = this.transform;
    }

    /// <summary>
    /// The parameter shadows the startZ field: it places the whole section on the z axis, while the
    /// field stays the local origin for slots. isReUse is set after the first layout, so every
    /// later call takes the ReBatch path.
    /// </summary>
    public void Generate(float startZ)
    {
        isCompleted = false;
        pos = Vector3.zero;
        pos.z = startZ;
        cacheTransform.position = pos;

        if (!isReUse)
            Batch();
        else
            ReBatch();
        

        isReUse = true;
        gameObject.SetActive(true);
    }
    public void Complete()
    {
        isCompleted = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Depends on obstacleList holding objects in the order Batch created them for the same
    /// obstableArray; each code consumes as many entries as Batch added for it, two for code 5 and
    /// none for code 0.
    /// </summary>
    public void ReBatch()
    {
        cnt = 0;
        index = 0;
        pos = Vector3.zero;

        for (int i = 0; i < obstableArray.Length; i++)
            ReUseObject(obstableArray[i]);

    }
    void ReUseObject(int n)
    {
        pos.z = startZ + padding * cnt;
        switch (n)
        {
            case 0:
                break;

            case 1:
                obstacleList[index].localPosition = pos;
                index++;
                break;

            case 2:
                pos.z += padding * 0.5f;

                obstacleList[index].localPosition = pos;
                index++;
                break;

            case 3:
                obstacleList[index].localPosition = pos;
                index++;
                break;

            case 4:
                pos.z += 0.5f;
                obstacleList[index].localPosition = pos;
                index++;
                break;

            case 5:
                obstacleList[index].localPosition = pos;
                index++;

                obstacleList[index].localPosition = pos;
                index++;
                break;

            // Codes 6 to 8 only reactivate the object and keep whatever position it already has.
            case 6:
                obstacleList[index].gameObject.SetActive(true);
                index++;
                break;

            case 7:
                obstacleList[index].gameObject.SetActive(true);
                index++;
                break;

            case 8:
                obstacleList[index].gameObject.SetActive(true);
                index++;
                break;

            case 9:
                pos.z += padding * 0.5f;
                obstacleList[index].localPosition = pos;
                index++;
                break;
        }
        cnt++;
    }
    public void Batch()
    {
        cnt = 0;
        pos = Vector3.zero;

        for (int i = 0; i < obstableArray.Length; i++)
            CreateObject(obstableArray[i]);
    }
    void CreateObject(int n)
    {
        // Slot z for the current code, e.g. cnt 3 gives -45 + 27 = -18; codes 2 and 9 then add
        // half a slot, 4.5, and code 4 adds 0.5.
        pos.z = startZ + padding*cnt;

        switch (n)
        {
            case 0:
                break;

            case 1:
                // Random.Range with ints excludes the upper bound, so code 1 picks pool entries 0
                // to 28, code 2 picks 29 to 38 and code 8 picks 46 or 47.
                int objNum = Random.Range(0, 29);
                GetObject (objNum, Right);
                break;

            case 2:
                objNum = Random.Range(29, 39);
                pos.z += padding * 0.5f;

                GetObject(objNum, Right);
                break;

            case 3:
                objNum = 49;

                GetObject(objNum, Right);
                break;

            case 4:
                objNum = 50;
                pos.z += 0.5f;

                // Code 4 parents its object to the section itself rather than to the Right child.
                GetObject(objNum, transform);
                break;

            case 5:
                objNum = 49;
                GetObject(objNum, Right);

                objNum = Random.Range(0, 29);
                GetObject(objNum, Right);
                break;

            case 6:
                objNum = 44;
                GetObject (objNum, Right);
               break;

            case 7:
                objNum = 45;
                GetObject (objNum, Right);
                break; 

            case 8:
                objNum = Random.Range(46, 48);
                GetObject (objNum, Right);
                break;

            case 9:
                objNum = 48;
                pos.z += padding * 0.5f;

                GetObject(objNum, Right);
                break;
        }
        cnt++;
    }

    /// <summary>
    /// Appending here fixes the order that ReUseObject later walks by index.
    /// </summary>
    void GetObject(int num, Transform t)
    {
        obj = ObjectPool.current.GetObject(num);
        obj.transform.parent = t;
        obj.transform.localPosition = pos;
        obj.SetActive(true);
        obstacleList.Add(obj.transform);
    }
}
