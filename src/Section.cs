using UnityEngine;

/// <summary>
/// A piece of the level; SectionsAnalytic counts entries and crashes by its name.
/// </summary>
public class Section : MonoBehaviour {

    [SerializeField]
    private SectionName sectionName;

    public SectionName SectionName { get { return sectionName; } }
}
