/*
 * Saves and loads the player's record object, an ObjPlayer, using SaveGameFree with XML
 * serialization under the key ObjBase.g_identifier. The record itself lives on the GamePlayer
 * singleton; this class only reads and replaces it.
 */
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;

public class GameSaver : Singleton<GameSaver>
{
    public ObjPlayer Recoder
    {
        // The setter is private, so only Load can swap out the GamePlayer record from here.
        private set
        {
            Singleton<GamePlayer>.Instance.Obj = value;
        }
        get
        {
            return Singleton<GamePlayer>.Instance.Obj;
        }
    }
    
    public void Save()
    {
        SaveGame.Save(ObjBase.g_identifier, Recoder, new SaveGameXmlSerializer());
    }

    public void Load()
    {
        // The new ObjPlayer is passed as the default value, and the result always replaces the
        // current record.
        Recoder = SaveGame.Load(ObjBase.g_identifier, new ObjPlayer(), new SaveGameXmlSerializer());
    }
}
