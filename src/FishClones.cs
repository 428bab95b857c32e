/*
 * Fills the scene with ten copies of fishOriginal, each given a higher sorting order than the
 * previous one.
 */
using UnityEngine;

public class FishClones : MonoBehaviour
{
    public GameObject fishOriginal;

    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject fish = Instantiate(fishOriginal);
            fish.GetComponent<Renderer>().sortingOrder = i;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
