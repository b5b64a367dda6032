/*
 * Creates any form that has a public parameterless constructor and gives it the setup icon before
 * returning it unshown.
 */
using System.Windows.Forms;

using SELive.ActivationStarter.Resources;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Forms
{
    static class FormFactory
    {
        public static T Create<T>()
            where T : Form, new()
        {
            Trace.LogEnter("FormFactory", "Create");

            T newForm = new T();
            newForm.Icon = ApplicationIcons.se70_setup;

            return newForm;
        }
    }
}
