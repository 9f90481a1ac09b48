/*
 * Holds a driver's age, sex flag and driving experience. The Age setter rejects zero or negative
 * values, but the three-argument constructor writes the fields directly and skips that check.
 */
using System;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 司机信息
    /// </summary>
    public class CarDriver
    {
        /// <summary>
        /// The default age of 20 applies only when the parameterless constructor is used.
        /// </summary>
        private int _age = 20;
        private bool _sex ;
        private double _experience;

        /// <summary>
        /// age
        /// </summary>
        public int Age { get { return _age; } set { if (value > 0) { _age = value; } else { throw new ArgumentOutOfRangeException("Age must greater than zero!"); } } }
        /// <summary>
        /// true:men; false:women
        /// </summary>
        public bool Sex { get { return _sex; } set { _sex = value; } }
        public double Experience { get { return _experience; } set { _experience = value; } }

        public CarDriver()
        {
        }

        public CarDriver(int age, double exp,bool sex)
        {
            this._age = age;
            this._experience = exp;
            this._sex = sex;
        }
    }
}
