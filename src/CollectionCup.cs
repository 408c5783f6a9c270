/*
 * Shows whether a cup's set of collections is complete and reports it. Start, and WaitForShow 0.4
 * seconds after each enable, walk the collections. Any entry with a count of zero or less dims the
 * cup's UIButton to black at low alpha. A full set submits the achievement that cupSort selects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectionCup : MonoBehaviour
{
    /// <summary>
    /// Each value is cast to int and used as an index into GameCenter.ACHIEVEMENTS_NAME, so this
    /// order must match that array; SnakeCup = 2 picks element 2.
    /// </summary>
    public enum CupSort
    {
        RabbitCup = 0,
        SheepCup = 1,
        SnakeCup = 2,
        CockCup = 3,
        HorseCup = 4,
        BovineCup = 5,
        LoongCup = 6
    }
    public Collection[] collections;
    public CupSort cupSort;

    void Start()
    {
        UIButton tempButton = GetComponent("UIButton") as UIButton;
        for (int i = 0; i < collections.Length; i++)
        {
            if (collections[i].count <= 0)
            {
                if (tempButton != null)
                {
                    tempButton.SetColor(new Color(0, 0, 0, 60f / 255f));		//the cup will dim.
                    return;
                }
            }
        }

        int index=(int)cupSort;
        GameCenter.SubmitAchievement(GameCenter.ACHIEVEMENTS_NAME[index]);
    }

    void OnEnable()
    {
        StartCoroutine(WaitForShow(0.4f));
    }

    IEnumerator WaitForShow(float time)
    {
        yield return new WaitForSeconds(time);

        UIButton tempButton = GetComponent("UIButton") as UIButton;
        for (int i = 0; i < collections.Length; i++)
        {
            if (collections[i].count <= 0)
            {
                if (tempButton != null)
                {
                    tempButton.SetColor(new Color(0, 0, 0, 60f / 255f));		//the cup will dim.
                    break;
                }
            }
            // This branch is reached only if the loop has not broken on an earlier entry. It
            // resets the tint to opaque white, which undoes a dim left from an earlier show.
            if (i == collections.Length - 1)
            {
                //if have collect all, show the achievement
                if (collections[i].count > 0)
                {
                    tempButton.SetColor(new Color(1, 1, 1, 1));
					int index=(int)cupSort;
					GameCenter.SubmitAchievement(GameCenter.ACHIEVEMENTS_NAME[index]);
                }
            }
        }
    }
}
