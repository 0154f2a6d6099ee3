/*
 * Moves the track toward negative z each frame. Scenery objects wrap around, an opening section
 * runs once, and a queue of three level sections advances; each section that passes z -90 is
 * completed and replaced two sections ahead. After fourteen completions the section order is
 * reshuffled and the queue rebuilt. The left road always moves, but everything else moves only in
 * the Play state. Speed switches between normal, fever and stopped, and SpeedUpScroll raises the
 * normal speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollSystem : MonoBehaviour
{
    public static ScrollSystem instance;

    public float zSpeed;
    public float maxZSpeed;
    public float feverSpeed;

    public float leftCarSpeed;
    public Transform leftRoad;

    public float padding = 30f;
    const float sectionSize = 90f;

    public LevelSection firstSection;
    public Transform firstSectionTransform;

    List<Transform> sectionList = new List<Transform>();
    LevelSection[] levelSections;

    Vector3 pos;
    Vector3 leftCarPos;

    float _zSpeed;
    float _nowzSpeed;
    float _padding;

    int batchIndex;
    int sectionIndex;

    List<Transform> sceneryList = new List<Transform>();

    void Awake()
    {
        instance = this;

        // The inspector values are kept so Restart can return speed and padding to their starting
        // values.
        _zSpeed = zSpeed;
        _nowzSpeed = _zSpeed;
        _padding = padding;

        levelSections = GetComponentsInChildren<LevelSection>();
    }
    void Start()
    {
        StopScroll();
        InitAllSection();
    }

    public void AddList(Transform obj)
    {
        sceneryList.Add(obj);
    }
    public void InitList()
    {
        sceneryList.Clear();
    }

    public void PlayFScroll()
    {
		zSpeed = feverSpeed;
    }
    public void PlayNScroll()
    {
        zSpeed = _nowzSpeed;
    }
    public void StopScroll()
    {
        zSpeed = 0;
    }

    public void SpeedUpScroll()
    {
        // Each call raises the normal speed by 5% up to maxZSpeed, e.g. 20 becomes 21, then 22.05.
        _nowzSpeed *= 1.05f;

        if(_nowzSpeed > maxZSpeed)
            _nowzSpeed = maxZSpeed;

        zSpeed = _nowzSpeed;
    }


    public void Restart()
    {
        // padding is restored before FirstSetup adds to it, so the extra 360 does not build up
        // over restarts.
        padding = _padding;

        zSpeed = _zSpeed;
        _nowzSpeed = _zSpeed;

        OffAllSection();
        FirstSetup();
        RestSetup(false);
    }
    public void ContinueStart()
    {
        padding = _padding;

        // Unlike Restart, keeps the speed reached before the run ended.
        zSpeed = _nowzSpeed;

        OffAllSection();
        FirstSetup();
        RestSetup(false);
    }

    public void OffAllSection()
    {
        firstSection.gameObject.SetActive(false);

        for (int i = 0; i < levelSections.Length; i++)
            levelSections[i].gameObject.SetActive(false);
    }
    void InitAllSection()
    {
        for (int i = 0; i < levelSections.Length; i++)
        {
            levelSections[i].Generate(i * sectionSize);
            levelSections[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Ten random swaps, not a uniform shuffle. On rebatch, the active section at index 14 is left
    /// out of the swaps and then moved to index 0.
    /// </summary>
    void SectionShuffle(bool isRebatch)
    {
        int length = levelSections.Length;

        if(isRebatch)
            length = 14 ;
        
        if (length < 1)
            return;

        for (int i=0; i < 10; i++)
        {
            int n = Random.Range(0, length);
            int m = Random.Range(0, length);

            LevelSection t = levelSections[n];
            levelSections[n] = levelSections[m];
            levelSections[m] = t;
        }

        if(isRebatch)
        {
            LevelSection t = levelSections[14];

            levelSections[14] = levelSections[0];
            levelSections[0] = t;
        }

    }

    void FirstSetup()
    {
        if(!PlayManager.instance.isTutorial)
        {
            // Outside the tutorial the opening section starts 360 further out, e.g. padding 30
            // becomes 390.
            padding += 360f;
        }
        firstSection.Generate(padding);
    }
    void RestSetup(bool isRebatch)
    {
        batchIndex = 0;
        sectionIndex = 0;
        sectionList.Clear();

        SectionShuffle(isRebatch);

        for (int i = 0; i < 3; i++)
        {
            if (isRebatch)
            {
                if(i == 0)
                {
                    // On rebatch, the section moved to index 0 is the one already on screen; it is
                    // placed at z 0, and the next two are generated at 90 and 180.
                    levelSections[i].transform.position = Vector3.zero;
                }
                else
                {
                    levelSections[i].Generate(i * sectionSize);
                }
            }
            else
            {
                // On a fresh start the three sections follow the opening one, e.g. with padding
                // 390 they sit at 480, 570 and 660.
                levelSections[i].Generate((i + 1) * sectionSize + padding);
            }
            sectionList.Add(levelSections[i].transform);

            batchIndex++;
        }
    }
    void SectionComplete(int num)
    {
        sectionIndex++;

        sectionList.RemoveAt(0);
        levelSections[num].Complete();

        if (sectionIndex == 14)
            RestSetup(true);
        else
        {
            if(batchIndex > 14)
                return;

            // The new section goes at 180, one section beyond the two still queued at about 0 and
            // 90.
            levelSections[batchIndex].Generate(sectionSize * 2);
            sectionList.Add(levelSections[batchIndex].transform);
            batchIndex++;
        }
    }

    void Update()
    {
        float speed = zSpeed * Time.deltaTime;
        // The left road moves at leftCarSpeed plus the scroll speed, and keeps moving outside the
        // Play state.
        float leftRoadSpeed = (leftCarSpeed+zSpeed) * Time.deltaTime;

        leftCarPos.z -= leftRoadSpeed;
        leftRoad.position = leftCarPos;

        if (PlayManager.instance.mainState != MainState.Play)
            return;

        for (int i=0 ; i < sceneryList.Count; i++)
        {
            pos = sceneryList[i].localPosition;
            pos.z -= speed;

            // Scenery passing -135 jumps to 135, a 270-unit loop equal to three sections.
            if (pos.z <= -(sectionSize*1.5f))
                pos.z = 135;

            sceneryList[i].localPosition = pos;
        }


        if(!firstSection.isCompleted)
        {
            pos = firstSectionTransform.localPosition;
            pos.z -= speed;
            firstSectionTransform.localPosition = pos;

            if(pos.z <= -(sectionSize))
            {
                firstSection.Complete();
            }

        }

        for (int i = 0; i < sectionList.Count; i++)
        {
            pos = sectionList[i].localPosition;
            pos.z -= speed;
            sectionList[i].localPosition = pos;
        }

        // The front section is tested by world position, and the isCompleted check keeps one
        // section from completing twice.
        if(sectionList[0].position.z <= -sectionSize && !levelSections[sectionIndex].isCompleted)
        {
            SectionComplete(sectionIndex);
        }

    }
}
