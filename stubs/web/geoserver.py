#!/usr/bin/env python3
"""Stand-in for the web services that the module calls (geonames, the postal-code service and the
map server). It listens on 127.0.0.1 and answers as the HTTP proxy that http_proxy names, from the
small tables of places and countries beside this file: a city by name within a country, postal
codes by prefix, altitude and UTC offset of the nearest place, a country's bounding box.

    python3 geoserver.py [port]      (default 8765)
"""
import csv
import json
import math
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
NEAREST_KM = 500


def table(name):
    with open(os.path.join(HERE, name), encoding="utf-8") as f:
        return list(csv.DictReader(f))


PLACES = table("places.csv")
COUNTRIES = table("countries.csv")


def distance_km(lat1, lon1, lat2, lon2):
    p1, p2 = math.radians(lat1), math.radians(lat2)
    a = math.sin((p2 - p1) / 2) ** 2 + math.cos(p1) * math.cos(p2) * math.sin(math.radians(lon2 - lon1) / 2) ** 2
    return 6371 * 2 * math.asin(math.sqrt(a))


def status(message, value):
    return {"status": {"message": message, "value": value}}


def nearest(query):
    """The nearest place to lat/lng, or an error answer."""
    try:
        lat, lng = float(query["lat"]), float(query["lng"])
    except (KeyError, ValueError):
        return None, status("invalid lat/lng", 14)
    if not (-90 <= lat <= 90 and -180 <= lng <= 180):
        return None, status("invalid lat/lng", 14)
    place = min(PLACES, key=lambda p: distance_km(lat, lng, float(p["lat"]), float(p["lon"])))
    if distance_km(lat, lng, float(place["lat"]), float(place["lon"])) > NEAREST_KM:
        return None, status("no data found for lat/lng", 15)
    return place, None


def search(query):
    name = query.get("name", "").casefold()
    country = query.get("country", "").upper()
    rows = int(query.get("maxRows", "10") or 10)
    hits = [p for p in PLACES if name in p["name"].casefold() and country in ("", p["country"])]
    return {"totalResultsCount": len(hits), "geonames": [
        {"name": p["name"], "lat": float(p["lat"]), "lng": float(p["lon"]), "countryCode": p["country"],
         "adminName1": p["state"]} for p in hits[:rows]]}


def timezone(query):
    place, error = nearest(query)
    if error:
        return error
    offset = float(place["utc_offset"])
    return {"gmtOffset": offset, "rawOffset": offset, "dstOffset": offset + 1, "countryCode": place["country"],
            "lat": float(query["lat"]), "lng": float(query["lng"])}


def altitude(query):
    place, error = nearest(query)
    if error:
        return error
    return {"gtopo30": float(place["alt"]), "lat": float(query["lat"]), "lng": float(query["lng"])}


def country_info(query):
    code = query.get("country", "").upper()
    return {"geonames": [
        {"countryCode": c["code"], "countryName": c["name"], "capital": c["capital"],
         "bBoxWest": float(c["west"]), "bBoxNorth": float(c["north"]),
         "bBoxEast": float(c["east"]), "bBoxSouth": float(c["south"])}
        for c in COUNTRIES if code in ("", c["code"])]}


def postal_codes(country, code):
    hits = [p for p in PLACES if p["country"] == country.upper() and p["postal_code"].startswith(code)]
    return {"postalCodes": [
        {"placeName": p["name"], "postalCode": p["postal_code"], "countryCode": p["country"],
         "adminName1": p["state"], "lat": float(p["lat"]), "lng": float(p["lon"])} for p in hits]}


GEONAMES = {"/searchJSON": search, "/timezoneJSON": timezone, "/gtopo30JSON": altitude,
            "/countryInfoJSON": country_info}
MAP_PAGE = "<html><head><title>map</title></head><body>The map has no tile server here.</body></html>"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        parts = [unquote(p) for p in url.path.split("/") if p]
        if url.path in GEONAMES:
            self.answer(200, json.dumps(GEONAMES[url.path](query)), "application/json")
        elif len(parts) == 3 and parts[0] == "searchpostalcodesforcountry":
            self.answer(200, json.dumps(postal_codes(parts[1], parts[2])), "application/json")
        elif parts[:1] == ["map"]:
            self.answer(200, MAP_PAGE, "text/html")
        else:
            self.answer(404, json.dumps(status("not found: " + url.path, 404)), "application/json")

    def answer(self, code, body, kind):
        data = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", kind + "; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        sys.stderr.write("geoserver: " + format % args + "\n")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
