using System;

/// <summary> One history entry of the cube module, as saved in cubeScores.txt </summary>
[Serializable]
public class CubeScoreClass
{
    public string date;
    public string delay;
    public string question;
    public string percantage;
}

/// <summary> One history entry of the rms module; the third column is the average </summary>
[Serializable]
public class RmsScoreClass
{
    public string date;
    public string delay;
    public string question;
    public string average;
}

/// <summary> One history entry of the concentration module </summary>
[Serializable]
public class ConcentrationScoreClass
{
    public string date;
    public string set_question;
    public string reaction;
    public string percantage;
}

/// <summary> One history entry of the visual module </summary>
[Serializable]
public class VisualScoreClass
{
    public string date;
    public string delay;
    public string sets;
    public string percantage;
}

/// <summary> One history entry of the spatial module </summary>
[Serializable]
public class SpatialScoreClass
{
    public string date;
    public string delay;
    public string question;
    public string percantage;
}

/// <summary> One history entry of the perceptual module </summary>
[Serializable]
public class PerceptualScoreClass
{
    public string date;
    public string delay;
    public string question;
    public string percantage;
}
