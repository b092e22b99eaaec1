namespace JalvoNix.Infrastructure.Options
{
  public class AnimationEnabledOption : Option
  {
    /// <summary>
    /// Defaults to false; travels to the option service inside an OptionCollection.
    /// </summary>
    public bool AnimationEnabled { get; set; }
  }
}
