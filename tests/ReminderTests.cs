/*
 * Checks the birthday reminder popup, the clicks that stop its reminders, and the clearing of stop
 * flags that are out of date. Birthday saves a contact whose 1980 birth date falls a given number
 * of days from today, with a three-day reminder window. Popup reads the text that the taskbar
 * notifier would show.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class ReminderTests
    {
        static Contact Birthday(int group, string first, int daysFromToday, bool stopped = false)
        {
            DateTime day = DateTime.Today.AddDays(daysFromToday);
            // With the birth year fixed at 1980, the expected age is this year minus 1980.
            Contact c = new Contact { GroupID = group, FirstName = first, LastName = "Lee", BirthDateKnown = true, BirthDate = new DateTime(1980, day.Month, day.Day), BirthDateRemindDays = 3, BirthDateReminderStop = stopped };
            c.Save();
            return c;
        }

        static string Popup(frmMain main)
        {
            return TestApp.Get<string>(main.taskbarNotifier, "contentText");
        }

        [Fact]
        public void PopupListsNearAndJustPastBirthdaysAndTheTextClickStopsThem() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                Birthday(friends, "Ann", 0);
                Birthday(friends, "Bob", 2);
                Birthday(friends, "Cy", -1);
                Birthday(friends, "Di", 30);
                int age = DateTime.Today.Year - 1980;
                // Ann (today), Bob (in 2 days) and Cy (yesterday) appear in the popup. Di, 30 days
                // away, is outside the three-day window and is left out.
                TestApp.Call(main, "CheckBirthdays");
                string next = string.Format("{0:dddd, MMMM d}", DateTime.Today.AddDays(2));
                Assert.Equal(string.Join(Environment.NewLine,
                    "  Ann Lee birthday (" + age + " years) is TODAY",
                    "  Bob Lee birthday (" + age + " years) in 2 days - on " + next,
                    "  Cy Lee birthday (" + age + " years) was yesterday"), Popup(main));

                // Answering Yes to the content click sets the stop flag on the three listed
                // contacts only, so Di is not counted.
                TestApp.AnswerDialogs(f => DialogResult.Yes);
                TestApp.Call(main, "ReminderContentClick", null, EventArgs.Empty);
                Assert.Equal(3, TestApp.Scalar("SELECT COUNT(*) FROM contacts WHERE b_day_remind_stop = 1"));

                // The title click asks whether to stop popups at all, and the Yes answer sets
                // DoNoShowReminder.
                TestApp.Call(main, "ReminderTitleClick", null, EventArgs.Empty);
                Assert.StartsWith("Stop showing popup notification?", TestApp.Messages[TestApp.Messages.Count - 1]);
                Assert.True(TestApp.Get<bool>(main, "DoNoShowReminder"));
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void AnOutdatedStopFlagIsCleared() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                // Di's stop flag is set for a birthday 30 days away, so it is out of date and gets
                // cleared. Ann's birthday is today, within the window, so her flag stays.
                Contact later = Birthday(friends, "Di", 30, true);
                Contact today = Birthday(friends, "Ann", 0, true);
                TestApp.Call(main, "ResetOutdatedFlags");
                Assert.False(Contact.GetByID(later.ID).BirthDateReminderStop);
                Assert.True(Contact.GetByID(today.ID).BirthDateReminderStop);
            }
            finally { TestApp.Stop(main); }
        });
    }
}
