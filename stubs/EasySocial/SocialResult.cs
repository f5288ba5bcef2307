// Stands in for the EasySocial native sharing plugin: how a post ended.
public enum SocialResult { Success, Failed }
