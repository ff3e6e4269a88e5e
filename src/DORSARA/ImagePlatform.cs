/*
 * Shows the PC sprite on the required Image at start; the PS4 sprite is stored but not applied
 * here. Reset copies the Image's current sprite into both fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
    [RequireComponent(typeof(Image))]
    public class ImagePlatform : MonoBehaviour

    {
        [SerializeField]
        private Sprite spritePC;
        [SerializeField]
        private Sprite spritePS4;

        [SerializeField]
        Image image;

        
        void Reset()
        {
            image = GetComponent<Image>();
            spritePC = GetComponent<Image>().sprite;
            spritePS4 = GetComponent<Image>().sprite;
        }
        // Use this for initialization
        void Start()
        {
            image.sprite = spritePC;
        }


    }}
