/*
 * Generates license keys for each available user profile against a machine key supplied by the
 * view, and sends a notification email. ShowView hooks the view's CreateKey event and raises the
 * presenter as the full-screen operation. The handler builds the key list, sends the email and
 * then hands the keys to the view.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Engine;
using Falcon.Core.Activities;

namespace Falcon.Core.Presenters {
    public class CreateLicenseKeyViewPresenter : IPresenter<ICreateLicenseKeysView>, IFullScreenUserOperation {
        private readonly ILicenseKeyUtility _licenseKeyUtility;
        private readonly ISendEmail _emailSender;
        private readonly IDisplayUserMessage _userMessage;

        public CreateLicenseKeyViewPresenter(ICreateLicenseKeysView view, ILicenseKeyUtility licenseKeyUtility, ISendEmail emailSender,
            IDisplayUserMessage userMessage) {
            _licenseKeyUtility = licenseKeyUtility;
            _emailSender = emailSender;
            _userMessage = userMessage;
            View = view;
        }
        public ICreateLicenseKeysView View { get; private set; }
        public object Parameters { private get; set; }
        public void ShowView() {
            View.CreateKey += OnCreateKey;

            DomainEvents.Raise(new FullScreenUserOperationChanged(this));
        }

        private void OnCreateKey(object sender, CreateKeysEventHandler e) {
            List<AvailableKey> allKeys = new List<AvailableKey>();
            // Each profile yields one key, plus one per renewal when Renewable. A profile named N
            // with key K and MaxRenewals 2 gives K, K|1 and K|2, each encrypted with the machine
            // key and named N, N Renewal 1 and N Renewal 2. A MaxRenewals of 0 or less adds no
            // renewals.
            foreach(AbstractUserProfile availableProfile in AbstractUserProfile.AvailableProfiles) {
                allKeys.Add(new AvailableKey() { Name = availableProfile.Name, Key = _licenseKeyUtility.Encrypt(availableProfile.Key, e.MachineKey) });

                if(availableProfile.Renewable) {
                    for(int x = 1; x <= availableProfile.MaxRenewals; x++) {
                        string key = availableProfile.Key + "|" + x;
                        allKeys.Add(new AvailableKey() { Name = availableProfile.Name + " Renewal " + x, Key = _licenseKeyUtility.Encrypt(key, e.MachineKey) });
                    }
                }

            }


            EmailContents contents = new EmailContents() {
                Subject = "Falcon License Key",
                Body = String.Format("License Key Generated For Machine with Key {0}", e.MachineKey)
            };
            // The keys are built before the email is sent. A failed send shows an error that
            // includes the trapped exception, but the view still receives the keys below.
            EmailResult result = _emailSender.SendEmail(EmailFromDetails.Developer, EmailToDetails.Developer, contents);
            if(!result.Success) {
                _userMessage.DisplayMessage("Please ensure a working internet connection to generate a license key" + Environment.NewLine + Environment.NewLine + result.TrappedException,
                    DisplayMessageImage.Error, true);
            }

            View.Keys = allKeys;
        }

        public object GetView() {
            return this.View;
        }

        /// <summary>
        /// True here, unlike the connect presenters, which return false.
        /// </summary>
        public bool ShowOkCancel {
            get { return true; }
        }

        public bool SkipClearScreen {
            get;
            set;
        }

        /// <summary>
        /// Used to instruct the performing maintenance widget to show the auto save dir.
        /// </summary>
        public bool ShowBrowseAutoSaveDir {
            get {
                return false;
            }
        }

        public void FinishedCallback(bool success) { }


    }
}
