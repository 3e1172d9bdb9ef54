/*
 * Reloads SampleScene three seconds after the object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Health : MonoBehaviour
{    
    void Start()
    {
        // Called by name, so renaming DownHealth breaks this.
        Invoke("DownHealth", 3);        
    }
    
    //血量下降
    void DownHealth()
    {
        SceneManager.LoadScene("SampleScene");        
    }   

    void Update()
    {

    }
}
