/*
 * A Stage subclass that adds nothing, so it inherits all Stage behaviour unchanged.
 */
using UnityEngine;

public class FontTuner : Stage {
}
