/// <summary>
/// A whole-number grid point; col and width name x, row and height name y.
/// </summary>
public struct IntVec2 {
  public int x;
  public int y;

  public IntVec2 (int x, int y) {
    this.x = x;
    this.y = y;
  }

  /// <summary>
  /// These four properties are other names for x and y, so setting row changes y. For example,
  /// IntVec2(3, 2) has col 3, row 2, width 3 and height 2.
  /// </summary>
  public int col { get { return x; } set { x = value; } }
  public int row { get { return y; } set { y = value; } }
  public int width { get { return x; } set { x = value; } }
  public int height { get { return y; } set { y = value; } }

  public static IntVec2 operator + (IntVec2 a, IntVec2 b) {
    return new IntVec2 (a.x + b.x, a.y + b.y);
  }

  public static IntVec2 operator - (IntVec2 a, IntVec2 b) {
    return new IntVec2 (a.x - b.x, a.y - b.y);
  }

  public static IntVec2 operator * (IntVec2 a, int k) {
    return new IntVec2 (a.x * k, a.y * k);
  }

  public static IntVec2 operator * (int k, IntVec2 a) {
    return a * k;
  }

  public static bool operator == (IntVec2 a, IntVec2 b) {
    return a.x == b.x && a.y == b.y;
  }

  public static bool operator != (IntVec2 a, IntVec2 b) {
    return !(a == b);
  }

  /// <summary>
  /// Only another IntVec2 with the same x and y matches; any other object, including null, gives
  /// false.
  /// </summary>
  public override bool Equals (object other) {
    return other is IntVec2 && this == (IntVec2)other;
  }

  public override int GetHashCode () {
    // Equal points always give equal hashes, such as 33 for (1, 2). Unequal points can share a
    // hash: (0, 33) also gives 33.
    return x * 31 + y;
  }
}
