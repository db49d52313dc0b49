/*
 * Holds one shared, writable static string, Text, initialised to an empty string.
 */
namespace A {
  public static class StringConstants {
    public static string Text = "";
  }
}
