using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class PlayerData : MonoBehaviour
{
    [System.Serializable]

    // 시리얼화 : data를 순차적인 바이트로 변환하는 과정
    // 역직렬화 : 시리얼화의 반대

    public class Player
    {
        public bool[] playerCarList;
        public bool isNoAds;
        public int playTime = 0;
    }

    // 예전 바이너리 저장 데이터를 읽을 때 허용된 타입만 풀어냄
    private sealed class PlayerBinder : System.Runtime.Serialization.SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // Types are matched by full name only; the assembly name is ignored.
            if (typeName == typeof(Player).FullName) return typeof(Player);
            if (typeName == typeof(bool[]).FullName) return typeof(bool[]);
            throw new System.Runtime.Serialization.SerializationException("Unexpected type: " + typeName);
        }
    }

    public Player player; 
    public int diamondCnt = 0;

    private void Awake()
    {
        LoadCarList();

        // Applied after LoadCarList, which replaces the whole player. With no stored key, isNoAds
        // keeps the loaded value; any stored value except 1 means false.
        if (PlayerPrefs.HasKey("IsNoAds"))
        {
            if (PlayerPrefs.GetInt("IsNoAds") == 1)
            {
                player.isNoAds = true;
            }
            else
            {
                player.isNoAds = false;
            }
        }

        // playTime is read after LoadCarList because that load replaces the whole player and would
        // overwrite it.
        if (PlayerPrefs.HasKey("playTime"))
            player.playTime = PlayerPrefs.GetInt("playTime");
        else
            player.playTime = 0;
    }

    /// <summary>
    /// 보유한 차의 개수를 구하는 함수
    /// </summary>
    public int PlayerCarCount()
    {
        int count = 0;

        // Throws if playerCarList is null, which happens when no list was ever loaded or assigned.
        for (int i = 0; i < player.playerCarList.Length; i++)
        {
            if (player.playerCarList[i]) count++;
        }

        return count;
    }

    public void SavePlayTime()
    {
        // Each call adds 1 and saves it right away, so the count grows by one per call, for
        // example 4 becomes 5.
        player.playTime += 1;
        PlayerPrefs.SetInt("playTime", player.playTime);
    }


    public void SaveCarList()
    {
        // 데이터를 JSON 문자열로 시리얼화
        PlayerPrefs.SetString("playerCarList", JsonUtility.ToJson(player));
    }

    public void LoadCarList()
    {
        //키가 있으면
        if (PlayerPrefs.HasKey("playerCarList"))
        {
            //로드시킴
            string savedData = PlayerPrefs.GetString("playerCarList");
            // An empty string keeps the current player as it is.
            if (!string.IsNullOrEmpty(savedData))
            {
                // Data saved as JSON starts with a brace; anything else is read as older Base64
                // binary data.
                if (savedData.TrimStart().StartsWith("{"))
                {
                    player = JsonUtility.FromJson<Player>(savedData);
                }
                else
                {
                    //예전 Base64 바이너리 데이터
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    // The binder limits binary reading to Player and bool[]; any other type throws
                    // SerializationException.
                    binFormatter.Binder = new PlayerBinder();

                    MemoryStream memoryStream = new MemoryStream(System.Convert.FromBase64String(savedData));

                    player = (Player)binFormatter.Deserialize(memoryStream);
                }
            }
        }
    }
}
