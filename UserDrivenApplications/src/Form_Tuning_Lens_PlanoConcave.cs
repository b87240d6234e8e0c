using System.Drawing;

namespace UserDrivenApplications
{
  /// <summary>
  /// Tuning form of a plano-concave lens: the form of the concave meniscus, whose cells and colours
  /// a plano-concave lens has all; it shares that form's saved layout.
  /// </summary>
  public class Form_Tuning_Lens_PlanoConcave : Form_Tuning_Lens_ConcaveMeniscus
  {
    public Form_Tuning_Lens_PlanoConcave(Point ptMouseScreen) : base(ptMouseScreen)
    {
      Text = "Tuning plano-concave lens";
    }
  }
}
