/*
 * Plain data rows for JSON configuration. JsonConfigs holds one list per table, and each row type
 * exposes ID and its columns as settable properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class NameBase
{
    public int ID { get; set; }
   
    public string Name_zh{ get; set; }
}

public class TuoLuoBase
{
    public int ID { get; set; }
    public string Name { get; set; }
    public string Prefab { get; set; }
    public int Start { get; set; }
    public string Color { get; set; }
    public int Gold { get; set; }
    public float PlayerForce { get; set; }
    public float EnemyForce { get; set; }
    public float Star1 { get; set; }
    public float Star2 { get; set; }
}

public class SceneBase
{
    public int ID { get; set; }
    public string Name { get; set; }
    public int Lock { get; set; }
}
public class EnemyBase
{
    public int ID { get; set; }
    public string Name { get; set; }
    public string Prefab { get; set; }
}
/// <summary>
/// A deserializer that matches by name fills each list from the JSON key with the same name. A list
/// whose key is missing stays null.
/// </summary>
public class JsonConfigs
{
    public List<NameBase> NameBase { get; set; }

    public List<TuoLuoBase> TuoLuoBase { get; set; }
    public List<SceneBase> SceneBase { get; set; }
    public List<EnemyBase> EnemyBase { get; set; }


}
