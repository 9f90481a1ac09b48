/*
 * Car-insurance parameter set: the constructor tags the base type and calls LoadContent, which is
 * empty.
 */
namespace Dratezo.PlanAlgorithm
{
    internal class CarParam : AlgorithmParam
    {
        public CarParam()
            : base(ParameterType.CarInsurance)
        {
            LoadContent();
        }
        public override void LoadContent()
        {
        }

    }
}
