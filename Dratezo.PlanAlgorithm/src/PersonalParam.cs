/*
 * Personal income tax parameters; LoadContent is empty, so the constructor's call to it loads
 * nothing.
 */
using Dratezo.Tools;

namespace Dratezo.PlanAlgorithm
{
    public class PersonalParam : AlgorithmParam
    {
        public PersonalParam()
            : base(ParameterType.PersonalIncomeTax)
        {
            this.LoadContent();
        }

        public override void LoadContent()
        {
        }
    }
}
