/*
 * Loads countries.json from the data path's Resources/json folder into a string on Start; the R
 * key calls ReadData.
 */
using System.IO;
using UnityEngine;


public class jsonData : MonoBehaviour
{
    private string jsonstring;
   void Start()
    {
        jsonstring = File.ReadAllText(Application.dataPath + "/Resources/json/countries.json");
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            ReadData();
        }
    }
    void ReadData()
    {
        

    }
}
