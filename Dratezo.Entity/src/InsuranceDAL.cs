/*
 * Fetches insurance premiums and product data from the insurance database, using a new context
 * from DbFactory.GetInsuranceProductContext for every call. Each fee method passes its inputs to a
 * stored procedure that writes a decimal into an output parameter, passed here by ref, and returns
 * that value as a double. The pay method is sent as its enum member name, for example "Pay5Year".
 * GetPayMethod turns the columns of one fee row into the list of payment options that product type
 * offers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dratezo.Tools.DataDictionary;
using System.Data.Linq;

namespace Dratezo.Entity
{
  public class InsuranceDAL
  {
    public static double GetLifeTimeFee(bool bMan,int Amount,int currAge, InsurancePayMethod PayMethod)
    {
      using (InsuranceProductDataContext db = DbFactory.GetInsuranceProductContext())
      {
        // Starts out null and is filled in by the procedure's output parameter.
        var result = new Nullable<Decimal>();
        db.sp_GetLifeTimeFee(bMan, Amount, currAge, PayMethod.ToString(), ref result);

        // .Value throws InvalidOperationException if the procedure left the output null. The
        // decimal is then converted to double, which can lose precision.
        return (Double)result.Value; ;
      }
    }
    public static double GetFixedTimeFee(bool bMan, int Amount, int currAge, InsurancePayMethod PayMethod)
    {
      using (InsuranceProductDataContext db = DbFactory.GetInsuranceProductContext())
      {
        var result = new Nullable<Decimal>();
        db.sp_GetFixedTimeFee(bMan, Amount, currAge, PayMethod.ToString(), ref result);
        return (Double)result.Value; ;
      }
    }
    public static double GetGuaranteeInvestFee(int RetireAge, int Amount, int currAge, InsurancePayMethod PayMethod)
    {
      using (InsuranceProductDataContext db = DbFactory.GetInsuranceProductContext())
      {
        var result = new Nullable<Decimal>();
        db.sp_GetGuaranteeInvestFee(RetireAge, Amount, currAge, PayMethod.ToString(), ref result);
        return (Double)result.Value; ;
      }
    }
    public static double GetEndowmentFee(int RetireAge, int Amount, int currAge, InsurancePayMethod PayMethod)
    {
      using (InsuranceProductDataContext db = DbFactory.GetInsuranceProductContext())
      {
        var result = new Nullable<Decimal>();
        db.sp_GetEndowmentFee(RetireAge,Amount,currAge,PayMethod.ToString(),ref result);
        return (Double)result.Value; ;
      }
    }
    static public double GetAccidentFee(int Amount)
    {
      using (InsuranceProductDataContext db = DbFactory.GetInsuranceProductContext())
      {
        var result = new Nullable<Decimal>();
        db.sp_GetAccidentFee(Amount,ref result);
        return (Double)result.Value; ;
      }
    }

    public static double GetMedicalFee(bool bMan,int currAge,int copies)
    {
      using (InsuranceProductDataContext db = DbFactory.GetInsuranceProductContext())
      {
        var result = new Nullable<Decimal>();
        db.sp_GetMedicalFee(bMan,currAge,copies,ref result);
        return (Double)result.Value; ;
      }
    }
    public static List<InsuranceProduct> GetProductList(LifeInsuranceType type)
    {
      using (InsuranceProductDataContext db = DbFactory.GetInsuranceProductContext())
      {
              // AsEnumerable loads every product row and filters by type in memory. The enum is
              // cast to byte to match ProductTypeId. ToList buffers the results before the context
              // is disposed.
              return (db.InsuranceProducts.AsEnumerable().Where<InsuranceProduct>(p => p.ProductTypeId == (byte)type)).ToList<InsuranceProduct>();
      }
    }

    public static List<InsurancePayMethod> GetPayMethod(LifeInsuranceType lifeInsuranceType)
    {
      using (InsuranceProductDataContext db = DbFactory.GetInsuranceProductContext())
      {
        List<InsurancePayMethod> insurancePayMethodlist = new List<InsurancePayMethod>();
        // Only the first row returned is read. When there is none, an empty list is returned.
        var lifeFees = db.sp_GetPayMethod((int)lifeInsuranceType).ToList<LifeFee>();
        if(lifeFees.Count>0)
        {
         LifeFee  lifeFee= lifeFees.First<LifeFee>();
         // Each column that holds a value adds its option, in the fixed order OneTime, Pay3Year,
         // Pay5Year, Pay10Year, Pay15Year, Pay20Year, UntillRetire. For example, a row with only
         // OneTime and Pay10Year filled yields [OneTime, Pay10Year].
         if (lifeFee.OneTime.HasValue)
         {
             insurancePayMethodlist.Add(InsurancePayMethod.OneTime);
         }
         if (lifeFee.Pay3Year.HasValue)
         {
             insurancePayMethodlist.Add(InsurancePayMethod.Pay3Year);
         }
         if (lifeFee.Pay5Year.HasValue)
         {
             insurancePayMethodlist.Add(InsurancePayMethod.Pay5Year);
         }
         if (lifeFee.Pay10Year.HasValue)
         {
             insurancePayMethodlist.Add(InsurancePayMethod.Pay10Year);
         }
         if (lifeFee.Pay15Year.HasValue)
         {
             insurancePayMethodlist.Add(InsurancePayMethod.Pay15Year);
         }
         if (lifeFee.Pay20Year.HasValue)
         {
             insurancePayMethodlist.Add(InsurancePayMethod.Pay20Year);
         }
         if (lifeFee.UntillRetire.HasValue)
         {
             insurancePayMethodlist.Add(InsurancePayMethod.UntillRetire);
         }
        }
        return insurancePayMethodlist;
      }

    }
  }
}
