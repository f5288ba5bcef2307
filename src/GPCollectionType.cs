/// <summary>
/// Lists public and social collection types, numbered zero and one.
/// </summary>
public enum GPCollectionType { COLLECTION_PUBLIC = 0, COLLECTION_SOCIAL = 1 }
