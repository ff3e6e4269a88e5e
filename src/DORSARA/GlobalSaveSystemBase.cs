namespace DORSARA {
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Static save state. Diffuculty picks the file: 1 is playerSaveEasy, 2 is playerSave and 3 is
/// playerSaveHard. Any other value saves nothing and finds nothing.
/// </summary>
public class GlobalSaveSystemBase : MonoBehaviour {
    /// <summary>
    /// Default data stays in use until a Load succeeds.
    /// </summary>
    public static GlobalGameStatistics.PlayerData Data = new GlobalGameStatistics.PlayerData(-50f);
    public static int Diffuculty = 2;

    /// <summary>
    /// File.Create replaces any existing file for the current difficulty with the contents of Data.
    /// </summary>
    public static void Save() {
        //BinaryFormatter is what will make the data go into binary
        BinaryFormatter Formatter = new BinaryFormatter();

        if (Diffuculty == 1){
            //Use BinaryFormatter to convert it into data
            FileStream LocalFileStream = File.Create(Application.persistentDataPath
                                                     + "/playerSaveEasy.dorsara");
            Formatter.Serialize(LocalFileStream,
                Data);

            // Close FileStream
            LocalFileStream.Close();
        } else if (Diffuculty == 2) {
            //Use BinaryFormatter to convert it into data
            FileStream LocalFileStream = File.Create(Application.persistentDataPath
                                                     + "/playerSave.dorsara");
            Formatter.Serialize(LocalFileStream,
                Data);

            // Close FileStream
            LocalFileStream.Close();

        } else if (Diffuculty == 3) {
            //Use BinaryFormatter to convert it into data
            FileStream LocalFileStream = File.Create(Application.persistentDataPath
                                                     + "/playerSaveHard.dorsara");
            Formatter.Serialize(LocalFileStream,
                Data);

            // Close FileStream
            LocalFileStream.Close();
        } 
    }
    
    /// <summary>
    /// Depends on the static Diffuculty, so it must be set before this is called.
    /// </summary>
    public static bool CheckIfSaveExist(){
        bool saveFileFoundMenu = false;
        if (Diffuculty == 1){
            if (File.Exists(Application.persistentDataPath + "/playerSaveEasy.dorsara")){
                saveFileFoundMenu = true;
            }
        } else if (Diffuculty == 2) {
            if (File.Exists(Application.persistentDataPath + "/playerSave.dorsara")){
                saveFileFoundMenu = true;
            }
         } else if (Diffuculty == 3) {
             if (File.Exists(Application.persistentDataPath + "/playerSaveHard.dorsara")) {
              saveFileFoundMenu = true;
          }
         } 

        return saveFileFoundMenu;
    }

    /// <summary>
    /// The same file mapping as CheckIfSaveExist, but driven by the argument instead of Diffuculty.
    /// </summary>
    public static bool CheckIfSaveExistWithInt(int save){
        Debug.Log("Check If Save Exist: " + save);
        bool saveFileFoundMenu = false;
        if (save == 1){
            if (File.Exists(Application.persistentDataPath + "/playerSaveEasy.dorsara")){
                saveFileFoundMenu = true;
            }
        } else if (save == 2) {
            if (File.Exists(Application.persistentDataPath + "/playerSave.dorsara")){
                saveFileFoundMenu = true;
            }
         } else if (save == 3) {
             if (File.Exists(Application.persistentDataPath + "/playerSaveHard.dorsara")) {
              saveFileFoundMenu = true;
          }
         } 

        return saveFileFoundMenu;
    }

    /// <summary>
    /// Returns true only after a file was read and Data replaced. If the file is missing or the
    /// difficulty has no mapping, Data is left unchanged and the result is false.
    /// </summary>
    public static bool Load(){
        if (Diffuculty == 1){
            if (File.Exists(Application.persistentDataPath
                            + "/playerSaveEasy.dorsara")){
                BinaryFormatter LocalFormatter = new BinaryFormatter();

                using FileStream LocalFileStream =
                    File.Open(Application.persistentDataPath
                              + "/playerSaveEasy.dorsara",
                        FileMode.Open);

                // The cast throws if the file holds a different type; Data is assigned only after
                // it succeeds.
                GlobalGameStatistics.PlayerData LocalData =
                    (GlobalGameStatistics.PlayerData) LocalFormatter.Deserialize(
                        LocalFileStream);
                //What this is going to deserialize is the save file. It will take the whole thing and return it as the player data 
                LocalFileStream.Close();
                Data = LocalData;
                return true;
            }

            return false;
        } else if (Diffuculty == 2) {
            if (File.Exists(Application.persistentDataPath
                            + "/playerSave.dorsara")) {
                BinaryFormatter LocalFormatter = new BinaryFormatter();

                using FileStream LocalFileStream =
                    File.Open(Application.persistentDataPath
                              + "/playerSave.dorsara",
                        FileMode.Open);

                GlobalGameStatistics.PlayerData LocalData =
                    (GlobalGameStatistics.PlayerData) LocalFormatter.Deserialize(
                        LocalFileStream);
                //What this is going to deserialize is the save file. It will take the whole thing and return it as the player data 
                LocalFileStream.Close();
                Data = LocalData;
                return true;
            }

            return false;
        } else if (Diffuculty == 3) {
            if (File.Exists(Application.persistentDataPath
                            + "/playerSaveHard.dorsara")) {
                BinaryFormatter LocalFormatter = new BinaryFormatter();

                using FileStream LocalFileStream =
                    File.Open(Application.persistentDataPath
                              + "/playerSaveHard.dorsara",
                        FileMode.Open);

                GlobalGameStatistics.PlayerData LocalData =
                    (GlobalGameStatistics.PlayerData) LocalFormatter.Deserialize(
                        LocalFileStream);
                //What this is going to deserialize is the save file. It will take the whole thing and return it as the player data 
                LocalFileStream.Close();
                Data = LocalData;
                return true;
            }

            return false;
        }

        return false;
    }

    }
}
