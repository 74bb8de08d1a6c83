/*
 * Holds the desktop domain model that the grids and dialogs work on: matters, tasks, staff,
 * payment methods and the two kinds of entry, plus small collections and exceptions. TimeEntry and
 * CostRecovery take their common fields from Entry, and each computes its own Total from its own
 * fields. The collections derive from ObjectCollection, whose ToList hands out a fresh copy, so
 * filtering the result never changes the stored items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Leap.Timesheet.ObjectModel
{
    public interface IPrimaryKey
    {
        int Id { get; set; }
    }

    /// <summary>
    /// A collection that hands out a copy of its items as a list.
    /// </summary>
    public class ObjectCollection<T> : Collection<T>
    {
        /// <summary>
        /// Copies the items into a new List, so adding to or removing from the result leaves the
        /// collection unchanged, though the items are the same objects.
        /// </summary>
        public List<T> ToList()
        {
            return new List<T>(this);
        }
    }

    public class Matter
    {
        /// <summary>
        /// One instance shared by every caller; Matter overrides no equality, so comparing with it
        /// checks reference identity.
        /// </summary>
        public static readonly Matter Empty = new Matter();

        public int Id { get; set; }
        public string FileNumber { get; set; }
        public string ClientName { get; set; }
        public string ClientLongName { get; set; }
        public string ShortDescription { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// True when any of the four columns the find dialog shows holds the lower-case text.
        /// </summary>
        public bool ContainsText(string match)
        {
            // Null fields are skipped, and match is compared as given against lower-cased text, so
            // it must already be lower case: "lease" finds "Lease renewal" but "Lease" finds
            // nothing.
            foreach (string value in new[] { FileNumber, ClientName, ClientLongName, ShortDescription })
            {
                if (value != null && value.ToLower().Contains(match))
                    return true;
            }
            return false;
        }
    }

    public class MatterCollection : ObjectCollection<Matter>
    {
        public List<Matter> ActivedMatters
        {
            // Builds a new list on every read by filtering a copy, so the result is a snapshot of
            // the active matters at that moment.
            get { return ToList().FindAll(m => m.IsActive); }
        }
    }

    public class Task
    {
        public static readonly Task Empty = new Task();

        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class Staff
    {
        public int Id { get; set; }
        public string Initials { get; set; }
        public string Username { get; set; }
        public string FullName { get; set; }
    }

    public class WorksheetCollection
    {
        private readonly List<Staff> _worksheetStaffMembers = new List<Staff>();

        /// <summary>
        /// Always returns the same list instance, created with the object, so callers add and
        /// remove staff on it directly.
        /// </summary>
        public List<Staff> WorksheetStaffMembers
        {
            get { return _worksheetStaffMembers; }
        }
    }

    public class PaymentMethod
    {
        public int Id { get; set; }
        public string MethodTypeName { get; set; }
    }

    /// <summary>
    /// What time entries and cost recoveries share.
    /// </summary>
    public abstract class Entry
    {
        public int Id { get; set; }
        public Matter Matter { get; set; }
        public Task Task { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
        public DateTime DateStart { get; set; }
        public Staff Staff { get; set; }
        public Staff StaffEnteredBy { get; set; }
        public bool IsBillable { get; set; }
        public bool IncludesTax { get; set; }
        public bool IsHeld { get; set; }

        public string GetDateStartInFormat(string format)
        {
            return DateStart.ToString(format);
        }
    }

    public class TimeEntry : Entry
    {
        public int Units { get; set; }
        /// <summary>
        /// Minutes in one unit.
        /// </summary>
        public int UnitLength { get; set; }
        public decimal Rate { get; set; }
        public string RateName { get; set; }
        public bool IsFirmTime { get; set; }
        public bool IsFixedFee { get; set; }
        /// <summary>
        /// XML serialization leaves this out, so it returns to its default when an entry is written
        /// as XML and read back.
        /// </summary>
        [XmlIgnore]
        public TimeSpan ElapsedTimeSpan { get; set; }

        /// <summary>
        /// Units times UnitLength gives whole minutes, and dividing by 60m makes decimal hours: 3
        /// units of 6 minutes is 18 / 60 = 0.3 hours.
        /// </summary>
        public decimal HoursQuantity
        {
            get { return Units * UnitLength / 60m; }
        }

        public decimal Total
        {
            // Continuing that example at a Rate of 200, Total is 0.3 x 200 = 60.
            get { return HoursQuantity * Rate; }
        }

        public string TimeStart
        {
            // Uses the 24-hour clock, so 2:05 pm shows as 14:05.
            get { return DateStart.ToString("HH:mm"); }
        }
    }

    public class CostRecovery : Entry
    {
        public decimal Quantity { get; set; }
        public decimal Each { get; set; }
        public bool PersonalExpense { get; set; }
        public PaymentMethod PaymentMethod { get; set; }
        public bool IsFirmCost { get; set; }

        public decimal Total
        {
            // Quantity times Each, for example 2.5 at 4.00 gives 10.00.
            get { return Quantity * Each; }
        }
    }

    /// <summary>
    /// Which of the host's grids has the focus.
    /// </summary>
    public class GridView
    {
        public bool IsSelected { get; set; }
    }

    public class View
    {
        public View()
        {
        }

        public View(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    public class Views : ObjectCollection<View>
    {
        public View ViewSelected { get; set; }
    }

    public class AutoText
    {
        public string Key { get; set; }
        public string Text { get; set; }
    }

    public class AutoTextCollection
    {
        private readonly List<AutoText> _items;

        public AutoTextCollection(List<AutoText> items)
        {
            // A null argument becomes an empty list, so Items is never null; a non-null list is
            // kept as given, not copied, so later changes by the caller show through Items.
            _items = items ?? new List<AutoText>();
        }

        public List<AutoText> Items
        {
            get { return _items; }
        }
    }

    public class LicenseException : Exception
    {
        public LicenseException() : base("The maximum number of concurrent users has been reached.")
        {
        }
    }

    public class InvalidConnectionIdException : Exception
    {
        public InvalidConnectionIdException() : base("The connection id is no longer valid.")
        {
        }
    }

    public class ConfigurationException : Exception
    {
        public ConfigurationException(string message) : base(message)
        {
        }
    }
}
