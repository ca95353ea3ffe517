/*
 * Shows the 1-based level number as two digit sprites picked from NumberList.
 */
using System.Collections.Generic;
using UnityEngine;
public class LevelCounter : MonoBehaviour
{
    public UnityEngine.UI.Image Tens;
    public UnityEngine.UI.Image Onces;
    public List<Sprite> NumberList;

    public void Refresh()
    {
        Show();
        // Level index 41 shows 42: the tens digit uses NumberList[4] and the ones digit
        // NumberList[2].
        Tens.sprite = NumberList[(CurrentLevel.LevelIndex + 1) / 10];
        Onces.sprite = NumberList[(CurrentLevel.LevelIndex + 1) % 10];
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }
}
