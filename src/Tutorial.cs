/*
 * Steps through tutorial images on each touch, starting at 1, and sprite names follow the index.
 * The third touch raises the index to 4, which hides the screen and saves the tutorial as seen.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public UISprite Image;

    private int ImageCount = 3;
    private int CurrentImageIndex = 1;

	void Start () 
    {
    }

    void Update()
    {

    }

    public void OnTutorialTouch()
    {
        CurrentImageIndex++;

        Image.spriteName = "turo_" + CurrentImageIndex.ToString();


        if (CurrentImageIndex > ImageCount)
        {
            Image.color = Color.clear;
            this.gameObject.SetActive(false);

            UserSaveData.instance.SetTutorial(true);
        }
    }
}
