/*
 * Serializable data holder for one plane's arena tally: id, alias, bound object name, plane code,
 * and kill and death counts. Each value is exposed through a plain get/set property with no
 * checks.
 */
using System;

[Serializable]
public class ScufflePlaneRecord
{ 
    private string id;
    private string alais;
    private string bindObjName;

    /// <summary>
    /// Both counters start at zero, and the setters accept any value, including negatives.
    /// </summary>
    private int kills = 0;
    private int deaths;
	private string planeCode;
	public ScufflePlaneRecord(){
	}
    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public string Alais
    {
        get
        {
            return alais;
        }
        set
        {
            alais = value;
        }
    }
    

    public int Kills
    {
        get
        {
            return kills;
        }
        set
        {
            kills = value;
        }
    }

    public int Deaths
    {
        get
        {
            return deaths;
        }
        set
        {
            deaths = value;
        }
    }
    

    public string BindObjName
    {
        get { return bindObjName; }
        set { bindObjName = value; }
    }
	public string PlaneCode
	{
		get { return planeCode; }
		set { planeCode = value; }
	}

    /// <summary>
    /// The summary includes every field except the alias.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[ScufflePlaneRecord: id={0}, bindObjName={1}, kills={2},deaths={3},PlaneCode={4}]", id, bindObjName,kills,deaths,planeCode);

    }
}
