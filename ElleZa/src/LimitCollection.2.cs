/*
 * Describes one LimitCollection row for SQLite.Net: an auto-increment key, a customer id, a device
 * name, the time it was added, and one bool per ID field. DatabaseUpdater creates this table from
 * the class, and on older tables adds Weight, DLIssueDate and Rank with default 1.
 */
using System;
using System.Timers;
using SQLite.Net.Attributes;

namespace ElleZa
{
   class LimitCollection
   {
      /// <summary>
      /// AutoIncrement with PrimaryKey lets SQLite assign the id when a row is inserted.
      /// </summary>
      [AutoIncrement, PrimaryKey]
      public int LimitCollectionID { get; set; }
      public int CustomerID { get; set; }
      public string DeviceName { get; set; }
      public DateTime AddDate { get; set; }
      public bool FirstName { get; set; }
      public bool LastName { get; set; }
      public bool DOB { get; set; }
      public bool Sex { get; set; }
      public bool Address { get; set; }
      public bool City { get; set; }
      public bool State { get; set; }
      public bool Zip { get; set; }
      public bool IDNumber { get; set; }
      public bool Expiration { get; set; }
      public bool DLIssueDate { get; set; }
      public bool Hair { get; set; }
      public bool Eye { get; set; }
      public bool Height { get; set; }
      public bool Weight { get; set; }
      public bool Class { get; set; }
      public bool Endors { get; set; }
      public bool Restrictions { get; set; }
      public bool Rank { get; set; }

      public LimitCollection()
      {
      }

      /// <summary>
      /// A bare new LimitCollection() binds to the parameterless constructor, because C# prefers
      /// the overload that needs no default arguments. Bool properties start false anyway, so every
      /// flag is false after either constructor.
      /// </summary>
      public LimitCollection(bool setToFalse = false)
      {
         if (setToFalse)
         {
            this.FirstName = false;
            this.LastName = false;
            this.DOB = false;
            this.Sex = false;
            this.Address = false;
            this.City = false;
            this.State = false;
            this.Zip = false;
            this.IDNumber = false;
            this.Expiration = false;
            this.DLIssueDate = false;
            this.Hair = false;
            this.Eye = false;
            this.Height = false;
            this.Weight = false;
            this.Class = false;
            this.Endors = false;
            this.Restrictions = false;
            this.Rank = false;
         }
      }
   }
}
