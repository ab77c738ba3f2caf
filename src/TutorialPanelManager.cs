using UnityEngine;
using UnityEngine.UI;

public class TutorialPanelManager : MonoBehaviour
{
    public Image image1;
    public Image image2;
    public Text text1;
    public Text text2;
    public Button nextButton;

    private bool isImage1Active = true; // Untuk melacak image mana yang aktif

    void Start()
    {
        this.gameObject.SetActive(true);

        // Tambahkan event listener pada tombol
        nextButton.onClick.AddListener(OnNextButtonClicked);
    }

    /// <summary>
    /// The first click shows the second page; the second click hides the whole panel.
    /// </summary>
    void OnNextButtonClicked()
    {
        // Jika image1 aktif, ganti ke image2, kalau image2 aktif, ganti ke image1
        if (isImage1Active)
        {
            image1.gameObject.SetActive(false);
            image2.gameObject.SetActive(true);

            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(true);
        }
        else
        {
            image2.gameObject.SetActive(false);
            text2.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
         }


        // Ganti status aktif untuk image berikutnya
        isImage1Active = !isImage1Active;
    }
}
