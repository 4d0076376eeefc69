/*
 * Data types for storage browsing: an immutable file description, a settable page of search hits
 * and a color filter option.
 */
using System;
using System.Collections.Generic;

namespace TELTETEC.API {
	/// <summary>
	/// Information about a file found in storage
	/// </summary>
	public class StorageFileInfo {
		/// <summary>
		/// Only name, path, size and the two UTC times are required; the link and credit values
		/// default to null when omitted.
		/// </summary>
		public StorageFileInfo(string name, string path, long size, DateTime createdUtc, DateTime changedUtc, string thumbnailUrl = null,
			string sourceLink = null, string photographer = null, string photographerLink = null, string siteName = null, string siteLink = null) {
			Name = name;
			Path = path;
			Size = size;
			CreatedUtc = createdUtc;
			ChangedUtc = changedUtc;
			ThumbnailUrl = thumbnailUrl;
			SourceLink = sourceLink;
			Photographer = photographer;
			PhotographerLink = photographerLink;
			SiteName = siteName;
			SiteLink = siteLink;
		}

		public string Path {
			get;
		}
		public string Name {
			get;
		}
		public long Size {
			get;
		}
		public DateTime CreatedUtc {
			get;
		}
		public DateTime ChangedUtc {
			get;
		}
		public string ThumbnailUrl {
			get;
		}
		public string SourceLink {
			get;
		}
		public string Photographer {
			get;
		}
		public string PhotographerLink {
			get;
		}
		public string SiteName {
			get;
		}
		public string SiteLink {
			get;
		}
	}

    /// <summary>
    /// Paging values are plain settable properties with no checks, so counts and page numbers are
    /// only as consistent as the code that fills them.
    /// </summary>
    public class StorageSearchResult {

		/// <summary>
		/// Hits is an IEnumerable, so it may be a lazy sequence evaluated again on each
		/// enumeration.
		/// </summary>
		public IEnumerable<StorageFileInfo> Hits {
			get;set;
		}

		public int PageIndex {
			get; set;
		}

		public int PageSize {
			get; set;
		}

		public int TotalPages {
			get; set;
		}

		public int TotalHits {
			get; set;
		}
	}


	public class StorageFilterColor {
		/// <summary>
		/// The rgb argument is stored as SvgFillColor.
		/// </summary>
		public StorageFilterColor(string description, string filterValue, string rgb) {
			Description = description;
			FilterValue = filterValue;
			SvgFillColor = rgb;
		}

		public string Description {
			get;set;
		}
		public string FilterValue {
			get;set;
		}		
		public string SvgFillColor {
			get;set;
		}

	}

}
