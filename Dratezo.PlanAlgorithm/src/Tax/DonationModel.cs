/*
 * Holds a donation total and its DonationType, rejecting negative totals; both values are
 * read-only after construction.
 */
using System;

namespace Dratezo.PlanAlgorithm.Tax
{
    class DonationModel
    {
        /// <summary>
        /// This Thirty default is always overwritten by the constructor argument.
        /// </summary>
        private DonationType _favtype = DonationType.Thirty;
        private double _balance;
        public double Balance { get { return _balance; } }
        public DonationType Favtype { get { return _favtype; } }
        public DonationModel(double total, DonationType type)
        {
            if (total < 0)
            {
                throw new ArgumentOutOfRangeException("Donation can't less than zero!");
            }
            _balance = total;
            _favtype = type;
        }

    }
}
