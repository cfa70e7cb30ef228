//////////////////////////////////////////
// Tip definition - used to store tip info,
// such as title, desc and iconName
/////////////////////////////////////////

public class TipDef {
  #region Vars
  //------------------------------------------------------------
  public int id;
  public string title;
  public string desc; //desc of tip
  public string iconName;
  #endregion

  #region Constructors
  //------------------------------------------------------------
  public TipDef(int _id, string _title, string _desc, string _iconName) {
    // Every field comes from this constructor; there is no parameterless form.
    id = _id;
    title = _title;
    desc = _desc;
    iconName = _iconName;
  }
  #endregion
}//EOF
