/// <summary>
/// Game kinds for SelviLinGameData; None is the default value.
/// </summary>
public enum EGameType { None, WarOfHill, ToiletSuccess, TextAdventure, Brain, ToiletSuccess2 }
