#!/usr/bin/env python3
"""Stand-in for the practice system's Lorberex SOAP service, not the real one.

It answers the three calls that the program's proxies make, in the SOAP 1.1 rpc/encoded form
that they send: getFirstInLine (soapOutput), sendResult and sendReferencelabResult (soapInput),
on any path of one port.

    python3 stubs/lorberex.py PORT FOLDER PASSWORD

FOLDER/queue holds the work requests, one JSON file each, keyed by getFirstInLine's out names
(messageSubtype, requisitionNumber, clientId, ..., doctorLastname, and services as a list);
getFirstInLine hands out the oldest and removes it. Each send with the right PASSWORD is written
whole to a JSON file in FOLDER/received.
"""
import http.server
import json
import os
import sys
import time
import xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
ENC = "http://schemas.xmlsoap.org/soap/encoding/"
OUT = ["messageSubtype", "requisitionNumber", "clientId", "clientFirstname", "clientLastname", "patientId",
       "patientSpecies", "patientGender", "patientName", "patientBreed", "patientBirthdate", "patientWeightunit",
       "patientWeight", "doctorFirstname", "doctorLastname"]


def decode(element, ids):
    """One encoded value: a multi-ref href is followed, an array becomes a list, a struct a dict."""
    if "href" in element.attrib:
        return decode(ids[element.get("href")[1:]], ids)
    if element.get("{%s}arrayType" % ENC) is not None:
        return [decode(item, ids) for item in element]
    if len(element):
        return {child.tag: decode(child, ids) for child in element}
    return element.text or ""


def part(name, value):
    if isinstance(value, int):
        return '<%s xsi:type="xsd:int">%d</%s>' % (name, value, name)
    if isinstance(value, list):
        items = "".join('<item xsi:type="xsd:string">%s</item>' % escape(v) for v in value)
        return '<%s xsi:type="soapenc:Array" soapenc:arrayType="xsd:string[%d]">%s</%s>' % (name, len(value), items, name)
    return '<%s xsi:type="xsd:string">%s</%s>' % (name, escape(value), name)


class Lorberex(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        body = ET.fromstring(self.rfile.read(int(self.headers["Content-Length"]))).find("{%s}Body" % SOAP)
        ids = {element.get("id"): element for element in body.iter() if element.get("id")}
        call = body[0].tag.split("}")[-1]
        args = {child.tag: decode(child, ids) for child in body[0]}
        if call == "getFirstInLine":
            parts = self.getFirstInLine(args)
        elif call == "sendResult":
            parts = self.receive(call, args, args.get("requisitionNumber"))
        elif call == "sendReferencelabResult":
            parts = self.receive(call, args, args.get("requisitionID"))
        else:
            self.send_error(500, "No method " + call)
            return
        answer = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s" xmlns:soapenc="%s" '
                  'xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema" '
                  'xmlns:tns="urn:Lorberex"><soap:Body soap:encodingStyle="%s"><tns:%sResponse>%s</tns:%sResponse>'
                  '</soap:Body></soap:Envelope>' % (SOAP, ENC, ENC, call, "".join(parts), call)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)

    def getFirstInLine(self, args):
        """The oldest queued work request with isEmpty 0, or isEmpty 1 when the queue is empty."""
        queue = os.path.join(FOLDER, "queue")
        files = sorted((os.path.getmtime(os.path.join(queue, f)), f) for f in os.listdir(queue))
        request, empty = {}, 1
        if files:
            path = os.path.join(queue, files[0][1])
            with open(path, encoding="utf-8") as f:
                request, empty = json.load(f), 0
            os.remove(path)
        return ([part("isEmpty", empty), part("unitId", request.get("unitId", args.get("unitId", "")))]
                + [part(name, request.get(name, "")) for name in OUT] + [part("services", request.get("services", []))])

    def receive(self, call, args, requisition):
        """Keeps all that a send brought, when its password is the stand-in's own."""
        if args.get("password") != PASSWORD:
            return [part("status", 0), part("message", "Wrong password for requisition %s" % requisition)]
        path = os.path.join(FOLDER, "received", "%s_%d.json" % (call, time.time_ns()))
        with open(path, "w", encoding="utf-8") as f:
            json.dump(args, f, indent=1)
        return [part("status", 1), part("message", "%s received for requisition %s" % (call, requisition))]


if __name__ == "__main__":
    PORT, FOLDER, PASSWORD = int(sys.argv[1]), sys.argv[2], sys.argv[3]
    for sub in ("queue", "received"):
        os.makedirs(os.path.join(FOLDER, sub), exist_ok=True)
    http.server.ThreadingHTTPServer(("127.0.0.1", PORT), Lorberex).serve_forever()
