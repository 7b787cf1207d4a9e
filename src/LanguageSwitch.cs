/*
 * Shows the icon of the current language and cycles to the next language on request, refreshing
 * through the language-changed callback.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalveTec.Systems;
using ZalveTec.uSCL;

public class LanguageSwitch : MonoBehaviour, CBComponent<LocalisationSystem> {
	public LanguageIcon[] Icons;

	private LocalisationSystem locaSystem;

	public void RegisterSystem(LocalisationSystem System) {
		this.locaSystem = System;

		this.locaSystem.RegisterOnLanguageChangedCallback(this.OnLanguageChanged);

		this.locaSystem.Manager.GetData(null);

		// Calling the handler here shows the right icon before any language change happens.
		this.OnLanguageChanged();
	}

	void OnDestroy() {
		this.locaSystem.DeregisterOnLanguageChangedCallback(this.OnLanguageChanged);
	}

	private void OnLanguageChanged() {
		string activeLanguage = this.locaSystem.GetCurrentLanguage();

		foreach (LanguageIcon icon in this.Icons) {
			// Every icon is hidden first, so only the icons that match the active language end up
			// shown.
			icon.gameObject.SetActive(false);

			if (icon.Language == activeLanguage) {
				icon.gameObject.SetActive(true);
			}
		}
	}

	[ExposeMethod]
	public void SwitchLanguage() {
		List<string> allLanguages = this.locaSystem.GetAllLanguages();
		string current = this.locaSystem.GetCurrentLanguage();

		int index = 0;
		for (int i = 0; i < allLanguages.Count; i++) {
			if (allLanguages[i] == current) {
				index = i + 1;
				break;
			}
		}

		// The choice wraps around. With en, de and fr, and fr current, index 3 becomes 0 and en is
		// chosen; a current language not in the list also selects the first.
		if (index >= allLanguages.Count) {
			index = 0;
		}

		this.locaSystem.ChangeLanguage(allLanguages[index]);
	}
}
